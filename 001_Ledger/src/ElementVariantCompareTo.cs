/*
 * Call proxy; orders an element variant against another.
 */
namespace Ledger;

internal static partial class ElementVariantCompareTo
{
    internal static int Invoke(ElementVariant variant, IRecordSource2 other) => variant.CompareTo(other);
}
