/*
 * Call proxy; reads the host of an association pair.
 */
namespace Ledger;

internal static partial class PeerPairHost
{
    internal static ITypeMetadata ccca58b1f345d09b72471992311a39554(IPeerPair pair) => pair.Host;
    internal static ITypeMetadata caed5297cf7f08853e5af9b88b6141788(IPeerPair pair) => pair.Host;
    internal static ITypeMetadata Get(IPeerPair pair) => pair.Host;
    internal static ITypeMetadata Invoke(IPeerPair pair) => pair.Host;
}
