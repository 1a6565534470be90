/*
 * Call proxy; finds the appliance allocation of an id in an id index.
 */
using BelteRia.Identity;

namespace Ledger;

internal static partial class IndexLookup
{
    internal static bool Call(IIdIndex index, ShortId id, out IApplianceAllocation? allocation) => index.Find(id, out allocation);
}
