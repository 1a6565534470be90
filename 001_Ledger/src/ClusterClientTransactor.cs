/*
 * Call proxy; reads the router's writer host (its Transactor).
 */
namespace Ledger;

internal static partial class ClusterClientTransactor
{
    internal static IWriterHost Invoke(IClusterClient router) => router.Transactor;
    internal static IWriterHost Call(IClusterClient router) => router.Transactor;
    internal static IWriterHost From(IClusterClient router) => router.Transactor;
    internal static IWriterHost Get(IClusterClient router) => router.Transactor;
}
