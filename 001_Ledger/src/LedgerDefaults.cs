/*
 * Call proxy; sets the track of a contract binding.
 */
using BelteRia.Reference;

namespace Ledger;

internal static partial class LedgerDefaults
{
    internal static void Invoke(IContractBinding contract, Track track) => contract.Track = track;
}
