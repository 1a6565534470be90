/*
 * Call proxy; the wire form (TimeLimitRule) of a time limit.
 */
namespace Ledger;

internal static partial class TimeLimitConverter
{
    internal static TimeLimitRule Convert(BelteRia.Acid.Interfaces.ITimeLimit limit) => limit as TimeLimitRule ?? new TimeLimitRule(limit.Limit, limit.Limitation);
}
