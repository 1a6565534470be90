/*
 * Call proxy; the status of a graph or write-statistics reply.
 */
namespace Ledger;

internal static partial class GridDefaults
{
    internal static int Call() => StatusCode.OK.Value;
}
