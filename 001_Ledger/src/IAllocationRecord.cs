/*
 * One page's allocation for an appliance, made by ApplianceIsolator.CreateIsolationRecord
 * from the requester, a fresh source id, the settings, the page, its name, its files and the
 * sequence flag.
 */
using System.Collections.Generic;
using BelteRia.Identity;

namespace Ledger;

public partial interface IAllocationRecord
{
    ShortId Requester { get; }
    ShortId Source { get; }
    IExecutionSettings Claim { get; }
    IPageRecord Type { get; }
    string Context { get; }
    IEnumerable<IFileContent> Applicable { get; }
    bool Sequence { get; }
}
