/*
 * Call proxy; sets the pattern of a trigger rule.
 */
namespace Ledger;

internal static partial class TriggerRulePatternSetter
{
    internal static void Invoke(TriggerRule rule, System.Collections.Generic.IEnumerable<string> pattern) => rule.Pattern = pattern;
}
