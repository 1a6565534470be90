/*
 * Call proxy; reads the writer host's transaction depositor.
 */
namespace Ledger;

internal static partial class StaticHolder70
{
    internal static IArchiveService? Get(IWriterHost host) => host.TransactDepositor;
}
