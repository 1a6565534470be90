/*
 * Call proxy; orders an element variant against another.
 */
namespace Ledger;

internal static partial class InternalHolder04
{
    internal static int Invoke(ElementVariant variant, IRecordSource2 other) => variant.CompareTo(other);
}
