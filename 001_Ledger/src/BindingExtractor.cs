/*
 * Call proxy; the wire form (ContractBundle) of a contract binding.
 */
namespace Ledger;

internal static partial class BindingExtractor
{
    internal static ContractBundle Extract(IContractBinding contract) => ContractBundleConverter.Convert(contract);
}
