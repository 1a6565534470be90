/*
 * Call proxy; synchronizes a sync request through the writer host.
 */
using System.Threading;

namespace Ledger;

internal static partial class SyncSessionFactory
{
    internal static ISyncSession2 Invoke(IWriterHost host, ISyncKeyed request, bool forwarded, CancellationToken cancellationToken) => host.Synchronize(request, forwarded, cancellationToken);
}
