/*
 * Call proxy; pulls the contents of a key list from an archive service.
 */
using System.Threading;

namespace Ledger;

internal static partial class ParserDefaults
{
    internal static IKeyedRecord Invoke(IArchiveService archive, IKeyedRecord keys, CancellationToken cancellationToken) => archive.Pull(keys, cancellationToken);
}
