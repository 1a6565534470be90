/*
 * Call proxy; the contract descriptors of a contract binding.
 */
using System.Collections.Generic;

namespace Ledger;

internal static partial class ContractBindingContracts
{
    internal static IEnumerable<IProgramDescriptor> Invoke(IContractBinding binding) => binding.Contracts;
}
