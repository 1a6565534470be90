/*
 * Call proxy; the record type a collection is written with; null, so the first element's type is taken.
 */
namespace Ledger;

internal static partial class ObjectTypeProvider
{
    internal static readonly System.Type? Value = null;
}
