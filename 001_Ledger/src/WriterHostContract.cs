/*
 * Call proxy; binds a contract through the writer host.
 */
using System.Threading;

namespace Ledger;

internal static partial class WriterHostContract
{
    internal static IContractBinding Invoke(IWriterHost host, IContractBinding contract, CancellationToken cancellationToken) => host.Contract(contract, cancellationToken);
    internal static IContractBinding Invoke(IWriterHost host, IContractBinding contract, bool forwarded, CancellationToken cancellationToken) => host.Contract(contract, forwarded, cancellationToken);
}
