/*
 * Call proxy; builds a sync request from a sync key and a program key through the writer host.
 */
namespace Ledger;

internal static partial class WriterHostSyncApi
{
    internal static ISyncKeyed Call(IWriterHost host, long syncKey, long programKey) => host.SyncApi(syncKey, programKey);
}
