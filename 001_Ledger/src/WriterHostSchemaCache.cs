/*
 * Call proxy; reads the writer host's relay service (its schema cache).
 */
namespace Ledger;

internal static partial class WriterHostSchemaCache
{
    internal static IRelayService Call(IWriterHost host) => host.SchemaCache;
}
