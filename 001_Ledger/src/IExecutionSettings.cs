/*
 * The settings of an execution, with the pages that belong to them.
 */
using System.Collections.Generic;

namespace Ledger;

public partial interface IExecutionSettings
{
    IEnumerable<IPageRecord> Programs { get; set; }
}
