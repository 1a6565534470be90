/*
 * The archive entries of a page (ProgramConfiguration holds them), from which ApiRouter
 * builds the page's partitions.
 */
using System.Collections.Generic;

namespace Ledger;

public partial interface IPageRecord
{
    IEnumerable<IArchiveEntry> Archives { get; }
}
