/*
 * Call proxy; sets the track of a contract binding.
 */
using BelteRia.Reference;

namespace Ledger;

internal static partial class ContractBindingTrackSetter
{
    internal static void Invoke(IContractBinding contract, Track track) => contract.Track = track;
}
