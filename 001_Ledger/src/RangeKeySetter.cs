/*
 * Call proxy; sets RangeKey of a Numerator from its constructor.
 */
namespace Ledger;

internal static partial class RangeKeySetter
{
    internal static void Invoke(Numerator target, int value) => target.RangeKey = value;
}
