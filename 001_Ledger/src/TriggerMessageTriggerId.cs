/*
 * Call proxy; reads the trigger id of a trigger message.
 */
namespace Ledger;

internal static partial class TriggerMessageTriggerId
{
    internal static string Apply(ITriggerMessage trigger) => trigger.TriggerId;
}
