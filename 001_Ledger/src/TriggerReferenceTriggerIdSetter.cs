/*
 * Call proxy; sets the trigger id of a trigger reference.
 */
namespace Ledger;

internal static partial class TriggerReferenceTriggerIdSetter
{
    internal static void Invoke(TriggerReference reference, string triggerId) => reference.TriggerId = triggerId;
}
