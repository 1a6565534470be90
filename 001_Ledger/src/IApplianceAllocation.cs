/*
 * Read-only pairing of an appliance ShortId with its mount record allocations.
 */
namespace Ledger
{
    using System.Collections.Generic;
    using BelteRia.Identity;

    public interface IApplianceAllocation
    {
        ShortId ApplianceId { get; }
        IEnumerable<IMountRecord> Allocations { get; }
    }
}
