/*
 * Call proxy; sets the description of a trigger rule.
 */
namespace Ledger;

internal static partial class DescriptionHolder
{
    internal static void Invoke(TriggerRule rule, string description) => rule.Description = description;
}
