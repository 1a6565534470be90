/*
 * Call proxy; reads the track of a contract binding.
 */
using BelteRia.Reference;

namespace Ledger;

internal static partial class ContractBindingTrack
{
    internal static Track Get(IContractBinding contract) => contract.Track;
    internal static Track Invoke(IContractBinding contract) => contract.Track;
    internal static Track Apply(IContractBinding contract) => contract.Track;
}
