/*
 * Call proxy; pulls the contents of a key list from an archive service, forwarded or not.
 */
using System.Threading;

namespace Ledger;

internal static partial class ArchiveServicePull
{
    internal static IKeyedRecord Invoke(IArchiveService archive, IKeyedRecord keys, bool forwarded, CancellationToken cancellationToken) => archive.Pull(keys, forwarded, cancellationToken);
    internal static IKeyedRecord Invoke(IArchiveService archive, IKeyedRecord keys, CancellationToken cancellationToken) => archive.Pull(keys, cancellationToken);
}
