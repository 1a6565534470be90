/*
 * How an appliance gets into the id index (ApplianceIsolator.Isolate), so that
 * ApiRouter.TryGet and Advance find it.
 */
using System.Collections.Generic;
using BelteRia.Identity;

namespace Ledger;

public partial interface IIdIndex
{
    void Isolate(ShortId applianceId, IEnumerable<IMountRecord> allocations);
}
