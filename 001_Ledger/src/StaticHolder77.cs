/*
 * Call proxy; sets the mode a trigger rule runs in.
 */
namespace Ledger;

internal static partial class StaticHolder77
{
    internal static void Invoke(TriggerRule rule, Mode triggered) => rule.Triggered = triggered;
}
