/*
 * Gap: call proxy; reads the outer position of a bound path (RecordIndex2.TryGetSegment).
 */
namespace Ledger;

internal static partial class WindowToken
{
    internal static long Invoke(BindPath path) => path.Outer;
}
