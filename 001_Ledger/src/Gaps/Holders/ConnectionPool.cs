/*
 * Gap: call proxy; reads the AsWas (inclusive) flag of a bound path (RecordIndex2.TryGetSegment).
 */
namespace Ledger;

internal static partial class ConnectionPool
{
    internal static bool Invoke(BindPath path) => path.AsWas;
}
