/*
 * Call proxy; sets the numerators of a range.
 */
namespace Ledger;

internal static partial class Range2NumeratorsSetter
{
    internal static void Invoke(Range2 range, System.Collections.Generic.IEnumerable<IRangeDescriptor> numerators) => range.Numerators = numerators;
}
