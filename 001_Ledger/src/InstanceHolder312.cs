/*
 * Call proxy; sets the range id of a range.
 */
namespace Ledger;

internal static partial class InstanceHolder312
{
    internal static void Invoke(Range2 range, string rangeId) => range.RangeId = rangeId;
}
