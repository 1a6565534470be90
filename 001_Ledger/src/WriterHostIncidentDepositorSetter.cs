/*
 * Call proxy; makes an archive service the writer host's incident depositor.
 */
namespace Ledger;

internal static partial class WriterHostIncidentDepositorSetter
{
    internal static void Call(IWriterHost host, IArchiveService archive) => host.IncidentDepositor = archive;
}
