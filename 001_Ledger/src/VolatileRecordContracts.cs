/*
 * Call proxy; the contracts of the volatile interchange records (EventLog.Volatile), one of the sets the EventLog constructor registers. Nested in EventLog, as Volatile is private to it.
 */
using System.Collections.Generic;

namespace Ledger;

public sealed partial class EventLog
{
    private static class VolatileRecordContracts
    {
        internal static IEnumerable<IProgramDescriptor> Initialize() => Volatile();
    }
}
