/*
 * Call proxy; the fourth set the EventLog constructor registers. The repository builds
 * three fixed contract sets for EventLog (Bind, Transaction, Volatile, held by BindingServiceContracts,
 * TransactionLayoutContracts and VolatileRecordContracts); no file holds a fourth, so this one adds none.
 */
using System.Collections.Generic;

namespace Ledger;

public sealed partial class EventLog
{
    private static class BootServiceSet
    {
        internal static IEnumerable<IProgramDescriptor> Initialize() => new IProgramDescriptor[0];
    }
}
