/*
 * Call proxy; pushes a keyed content to an archive service, forwarded or not.
 */
using System.Threading;

namespace Ledger;

internal static partial class ModuleMarkerBB
{
    internal static IProgramKeyed Invoke(IArchiveService archive, IProgramKeyed keyed, bool forwarded, CancellationToken cancellationToken) => archive.Push(keyed, forwarded, cancellationToken);
}
