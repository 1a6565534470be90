/*
 * Call proxy; reads the planner (appliance) of a program catalog.
 */
#nullable enable
namespace Ledger;

internal static partial class ProgramCatalog2Appliance
{
    internal static IQueryPlanner Get(IProgramCatalog2 catalog) => catalog.Appliance;

    internal static IQueryPlanner Invoke(IProgramCatalog2 catalog) => catalog.Appliance;
}
