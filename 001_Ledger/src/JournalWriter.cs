/*
 * Call proxy; pulls the contents of a key list through the writer host, forwarded or not.
 */
using System.Threading;

namespace Ledger;

internal static partial class JournalWriter
{
    internal static IKeyedRecord Invoke(IWriterHost host, IKeyedRecord keys, bool forwarded, CancellationToken cancellationToken) => host.Pull(keys, forwarded, cancellationToken);
}
