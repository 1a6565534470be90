/*
 * Call proxy; sets the numerators of a range.
 */
namespace Ledger;

internal static partial class InternalHolder21
{
    internal static void Invoke(Range2 range, System.Collections.Generic.IEnumerable<IRangeDescriptor> numerators) => range.Numerators = numerators;
}
