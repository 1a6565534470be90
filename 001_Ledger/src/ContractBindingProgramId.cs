/*
 * Call proxy; reads the program id of a contract binding.
 */
namespace Ledger;

internal static partial class ContractBindingProgramId
{
    internal static string Invoke(IContractBinding contract) => contract.ProgramId;
    internal static string Apply(IContractBinding contract) => contract.ProgramId;
}
