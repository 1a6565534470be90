/*
 * Call proxy; pushes a keyed content through the writer host, forwarded or not.
 */
using System.Threading;

namespace Ledger;

internal static partial class WriterHostPush
{
    internal static IProgramKeyed Invoke(IWriterHost host, IProgramKeyed keyed, bool forwarded, CancellationToken cancellationToken) => host.Push(keyed, forwarded, cancellationToken);
}
