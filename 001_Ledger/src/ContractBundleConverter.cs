/*
 * Call proxy; the wire form (ContractBundle) of a contract binding.
 */
namespace Ledger;

internal static partial class ContractBundleConverter
{
    internal static ContractBundle Convert(IContractBinding contract) => contract as ContractBundle ?? new ContractBundle(contract.ProgramId, contract.Contracts, contract.Track, contract.ReadHash, contract.LinearId8);
}
