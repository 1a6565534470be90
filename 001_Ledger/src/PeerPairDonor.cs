/*
 * Call proxy; reads the donor of an association pair.
 */
#nullable enable
namespace Ledger;

internal static partial class PeerPairDonor
{
    internal static ITypeMetadata Get(IPeerPair pair) => pair.Donor!;

    internal static ITypeMetadata Invoke(IPeerPair pair) => pair.Donor!;
}
