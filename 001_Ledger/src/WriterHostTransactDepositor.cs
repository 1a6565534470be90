/*
 * Call proxy; reads the writer host's transaction depositor.
 */
namespace Ledger;

internal static partial class WriterHostTransactDepositor
{
    internal static IArchiveService? Get(IWriterHost host) => host.TransactDepositor;
}
