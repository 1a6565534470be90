/*
 * Call proxy; binds a contract through the writer host, forwarded or not.
 */
using System.Threading;

namespace Ledger;

internal static partial class SharedHolder13
{
    internal static IContractBinding Invoke(IWriterHost host, IContractBinding contract, bool forwarded, CancellationToken cancellationToken) => host.Contract(contract, forwarded, cancellationToken);
}
