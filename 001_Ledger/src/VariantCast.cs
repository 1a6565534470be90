/*
 * Call proxy; views a value as an element variant, or gives null.
 */
namespace Ledger;

internal static partial class VariantCast
{
    internal static IRecordSource2? TryCast(object value) => value as IRecordSource2;
}
