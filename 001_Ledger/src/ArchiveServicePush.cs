/*
 * Call proxy; pushes a keyed content to an archive service.
 */
using System.Threading;

namespace Ledger;

internal static partial class ArchiveServicePush
{
    internal static IProgramKeyed Invoke(IArchiveService archive, IProgramKeyed keyed, CancellationToken cancellationToken) => archive.Push(keyed, cancellationToken);
    internal static IProgramKeyed Apply(IArchiveService archive, IProgramKeyed keyed, CancellationToken cancellationToken) => archive.Push(keyed, cancellationToken);
    internal static IProgramKeyed Invoke(IArchiveService archive, IProgramKeyed keyed, bool forwarded, CancellationToken cancellationToken) => archive.Push(keyed, forwarded, cancellationToken);
}
