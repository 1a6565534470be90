/*
 * Call proxy; the mount records of an appliance allocation.
 */
using System.Collections.Generic;

namespace Ledger;

internal static partial class ApplianceAllocationAllocations
{
    internal static IEnumerable<IMountRecord> Get(IApplianceAllocation allocation) => allocation.Allocations;
}
