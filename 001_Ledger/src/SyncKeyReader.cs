/*
 * Call proxy; reads the program key of a sync request.
 */
namespace Ledger;

internal static partial class SyncKeyReader
{
    internal static long Apply(ISyncKeyed request) => request.ProgramKey;
}
