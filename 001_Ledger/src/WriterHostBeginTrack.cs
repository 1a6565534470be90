/*
 * Call proxy; begins tracking a revision through the writer host, forwarded or not.
 */
using System.Threading;

namespace Ledger;

internal static partial class WriterHostBeginTrack
{
    internal static ITransactionRecord Invoke(IWriterHost host, IRevisionRef revision, bool forwarded, CancellationToken cancellationToken) => host.BeginTrack(revision, forwarded, cancellationToken);
}
