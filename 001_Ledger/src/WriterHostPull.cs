/*
 * Call proxy; pulls the contents of a key list through the writer host.
 */
using System.Threading;

namespace Ledger;

internal static partial class WriterHostPull
{
    internal static IKeyedRecord Get(IWriterHost host, IKeyedRecord keys, CancellationToken cancellationToken) => host.Pull(keys, cancellationToken);
    internal static IKeyedRecord Invoke(IWriterHost host, IKeyedRecord keys, bool forwarded, CancellationToken cancellationToken) => host.Pull(keys, forwarded, cancellationToken);
}
