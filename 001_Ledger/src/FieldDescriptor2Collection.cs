/*
 * Call proxy; whether a feed's field holds a collection, which the outward link to its child feed keeps (GraphLoader).
 */
namespace Ledger;

internal static partial class FieldDescriptor2Collection
{
    internal static bool Invoke(IFieldDescriptor2 feature) => feature.Collection;
}
