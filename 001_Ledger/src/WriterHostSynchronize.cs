/*
 * Call proxy; synchronizes a sync request through the writer host.
 */
using System.Threading;

namespace Ledger;

internal static partial class WriterHostSynchronize
{
    internal static ISyncSession2 Call(IWriterHost host, ISyncKeyed request, CancellationToken cancellationToken) => host.Synchronize(request, cancellationToken);
}
