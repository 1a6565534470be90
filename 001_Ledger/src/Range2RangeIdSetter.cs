/*
 * Call proxy; sets the range id of a range.
 */
namespace Ledger;

internal static partial class Range2RangeIdSetter
{
    internal static void Invoke(Range2 range, string rangeId) => range.RangeId = rangeId;
}
