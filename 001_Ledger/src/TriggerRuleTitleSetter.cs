/*
 * Call proxy; sets the title of a trigger rule.
 */
namespace Ledger;

internal static partial class TriggerRuleTitleSetter
{
    internal static void Invoke(TriggerRule rule, string title) => rule.Title = title;
}
