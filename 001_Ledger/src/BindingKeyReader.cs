/*
 * Call proxy; reads the program id of a contract binding.
 */
namespace Ledger;

internal static partial class BindingKeyReader
{
    internal static string Invoke(IContractBinding contract) => contract.ProgramId;
}
