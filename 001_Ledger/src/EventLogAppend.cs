/*
 * Call proxy; adds a set of contract descriptors to an event log.
 */
namespace Ledger;

internal static partial class EventLogAppend
{
    internal static void Initialize(EventLog log, System.Collections.Generic.IEnumerable<IProgramDescriptor> contracts) => log.Append(contracts);
}
