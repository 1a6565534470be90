/*
 * Call proxy; makes an archive service the writer host's transaction depositor.
 */
namespace Ledger;

internal static partial class WriterHostTransactDepositorSetter
{
    internal static void Call(IWriterHost host, IArchiveService archive) => host.TransactDepositor = archive;
}
