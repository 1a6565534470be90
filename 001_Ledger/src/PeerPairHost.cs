/*
 * Call proxy; reads the host of an association pair.
 */
namespace Ledger;

internal static partial class PeerPairHost
{
    internal static ITypeMetadata Get(IPeerPair pair) => pair.Host;
    internal static ITypeMetadata Invoke(IPeerPair pair) => pair.Host;
}
