/*
 * Call proxy; pulls the contents of a key list through the writer host.
 */
using System.Threading;

namespace Ledger;

internal static partial class InstanceHolder424
{
    internal static IKeyedRecord Get(IWriterHost host, IKeyedRecord keys, CancellationToken cancellationToken) => host.Pull(keys, cancellationToken);
}
