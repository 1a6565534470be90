/*
 * One page's allocation for an appliance, as ApplianceIsolator.CreateIsolationRecord makes it.
 */
using System.Collections.Generic;
using BelteRia.Identity;

namespace Ledger;

public sealed partial class ApparatusAllocation : IAllocationRecord
{
    public ApparatusAllocation(ShortId requester, ShortId source, IExecutionSettings claim, IPageRecord type, string context, IEnumerable<IFileContent> applicable, bool sequence)
    {
        Requester = requester;
        Source = source;
        Claim = claim;
        Type = type;
        Context = context;
        Applicable = applicable;
        Sequence = sequence;
    }

    public ShortId Requester { get; }

    public ShortId Source { get; }

    public IExecutionSettings Claim { get; }

    public IPageRecord Type { get; }

    public string Context { get; }

    public IEnumerable<IFileContent> Applicable { get; }

    public bool Sequence { get; }
}
