/*
 * Call proxy; the contracts of the binding service (EventLog.Bind), one of the sets the EventLog constructor registers. Nested in EventLog, as Bind is private to it.
 */
using System.Collections.Generic;

namespace Ledger;

public sealed partial class EventLog
{
    private static class BindingServiceContracts
    {
        internal static IEnumerable<IProgramDescriptor> Initialize() => Bind();
    }
}
