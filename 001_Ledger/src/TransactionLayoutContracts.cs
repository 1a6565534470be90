/*
 * Call proxy; the contracts of the transaction layouts (EventLog.Transaction), one of the sets the EventLog constructor registers. Nested in EventLog, as Transaction is private to it.
 */
using System.Collections.Generic;

namespace Ledger;

public sealed partial class EventLog
{
    private static class TransactionLayoutContracts
    {
        internal static IEnumerable<IProgramDescriptor> Initialize() => Transaction();
    }
}
