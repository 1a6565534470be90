/*
 * Call proxy; the schema cache of a writer host.
 */
namespace Ledger;

internal static partial class ApiPipelineSchemaCache
{
    internal static IRelayService Resolve(ApiPipeline host) => host.SchemaCache;
}
