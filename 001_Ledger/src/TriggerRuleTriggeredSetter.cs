/*
 * Call proxy; sets the mode a trigger rule runs in.
 */
namespace Ledger;

internal static partial class TriggerRuleTriggeredSetter
{
    internal static void Invoke(TriggerRule rule, Mode triggered) => rule.Triggered = triggered;
}
