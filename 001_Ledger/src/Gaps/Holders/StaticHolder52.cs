/*
 * Gap: call proxy; reads the upper position of a bound path (RecordIndex2.TryGetSegment).
 */
namespace Ledger;

internal static partial class StaticHolder52
{
    internal static long Invoke(BindPath path) => path.Upper;
}
