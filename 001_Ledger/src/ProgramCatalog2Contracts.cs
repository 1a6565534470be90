/*
 * Call proxy; reads the contracts of a catalog.
 */
#nullable enable
namespace Ledger;

internal static partial class ProgramCatalog2Contracts
{
    internal static global::System.Collections.ObjectModel.Collection<IProgramDescriptor> Get(IProgramCatalog2 catalog) => catalog.Contracts;
    internal static global::System.Collections.ObjectModel.Collection<IProgramDescriptor> Apply(IProgramCatalog2 catalog) => catalog.Contracts;
}
