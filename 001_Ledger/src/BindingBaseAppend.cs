/*
 * Call proxy; adds contract descriptors to a codec's binding (EventLog.Append).
 */
using System.Collections.Generic;

namespace Ledger;

internal static partial class BindingBaseAppend
{
    internal static void Invoke(BindingBase binding, IEnumerable<IProgramDescriptor> contracts) => ((EventLog)binding).Append(contracts);
}
