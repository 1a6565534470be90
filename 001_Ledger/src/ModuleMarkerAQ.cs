/*
 * Call proxy; reads the linear id of a column pair.
 */
namespace Ledger;

internal static partial class ModuleMarkerAQ
{
    internal static string Invoke(IPeerInfo peer) => peer.LinearId8;
}
