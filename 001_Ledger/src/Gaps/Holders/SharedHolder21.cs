/*
 * Gap: call proxy; reads the lower position of a bound path (RecordIndex2.TryGetSegment).
 */
namespace Ledger;

internal static partial class SharedHolder21
{
    internal static long Invoke(BindPath path) => path.Lower;
}
