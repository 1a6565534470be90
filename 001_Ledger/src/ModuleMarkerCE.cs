/*
 * Call proxy; the schema cache of a writer host.
 */
namespace Ledger;

internal static partial class ModuleMarkerCE
{
    internal static IRelayService Resolve(ApiPipeline host) => host.SchemaCache;
}
