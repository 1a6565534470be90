/*
 * Call proxy; the writer host's sync session of a program key.
 */
namespace Ledger;

internal static partial class WriterHostParity
{
    internal static ISyncSession Call(IWriterHost host, long programKey) => host.Parity(programKey);
}
