/*
 * Call proxy; adds the contracts of a loaded program entry to its catalog.
 */
#nullable enable
namespace Ledger;

internal static partial class ContractRegistry
{
    internal static void Invoke(IProgramCatalog2 catalog, global::System.Collections.Generic.IEnumerable<IProgramDescriptor> contracts)
    {
        foreach (IProgramDescriptor contract in contracts)
        {
            catalog.Contracts.Add(contract);
        }
    }
}
