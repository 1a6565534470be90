/*
 * Keeps descriptors in a list sorted by their default comparison, so Append and Find both use
 * binary search; the constructor first hands this log and four initialized sets to
 * EventLogAppend.
 */
using System;
using System.Collections.Generic;

namespace Ledger;

public sealed partial class EventLog : BindingBase
{
    private readonly List<IProgramDescriptor> entries = new List<IProgramDescriptor>();
    public EventLog()
    {
        EventLogAppend.Initialize(this, BindingServiceContracts.Initialize());
        EventLogAppend.Initialize(this, TransactionLayoutContracts.Initialize());
        EventLogAppend.Initialize(this, VolatileRecordContracts.Initialize());
        EventLogAppend.Initialize(this, BootServiceSet.Initialize());
    }
    public void Append(IEnumerable<IProgramDescriptor> contracts)
    {
        foreach (var item in contracts)
        {
            var index = entries.BinarySearch(item);
            // A negative result is the complement of the insertion point (-3 inserts at 2);
            // matches are skipped, keeping entries sorted and unique.
            if (index < 0)
                entries.Insert(~index, item);
        }
    }
    public IProgramDescriptor? Find(int pcrHash)
    {
        // A probe descriptor built from the hash is searched for; no match yields null.
        var interest = new ContractDescriptor(pcrHash);
        var index = entries.BinarySearch(interest);
        if (index < 0)
            return null;
        return entries[index];
    }
}
