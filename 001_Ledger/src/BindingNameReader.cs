/*
 * Call proxy; reads the program id of a contract binding.
 */
namespace Ledger;

internal static partial class BindingNameReader
{
    internal static string Apply(IContractBinding contract) => contract.ProgramId;
}
