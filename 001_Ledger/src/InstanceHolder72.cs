/*
 * Call proxy; reads the host of an association pair.
 */
namespace Ledger;

internal static partial class InstanceHolder72
{
    internal static ITypeMetadata caed5297cf7f08853e5af9b88b6141788(IPeerPair pair) => pair.Host;

    internal static ITypeMetadata Get(IPeerPair pair) => pair.Host;

    internal static ITypeMetadata Invoke(IPeerPair pair) => pair.Host;
}
