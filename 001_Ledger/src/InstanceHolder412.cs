/*
 * Call proxy; reads the host of an association pair.
 */
namespace Ledger;

internal static partial class InstanceHolder412
{
    internal static ITypeMetadata ccca58b1f345d09b72471992311a39554(IPeerPair pair) => pair.Host;
}
