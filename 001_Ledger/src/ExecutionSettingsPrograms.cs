/*
 * Call proxy; the pages of a set of execution settings.
 */
using System.Collections.Generic;

namespace Ledger;

internal static partial class ExecutionSettingsPrograms
{
    internal static IEnumerable<IPageRecord> Get(IExecutionSettings settings) => settings.Programs;
}
