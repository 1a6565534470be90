/*
 * Call proxy; a new, empty collection of filters.
 */
namespace Ledger;

internal static partial class FilterCollections
{
    internal static System.Collections.ObjectModel.Collection<IAccessRecord> Empty => new();
}
