/*
 * Call proxy; opens an append writer for an appliance key on the writer host.
 */
namespace Ledger;

internal static partial class WriterHostCreateAppendWriter
{
    internal static IDependencyNode Call(IWriterHost host, long applianceKey) => host.CreateAppendWriter(applianceKey);
}
