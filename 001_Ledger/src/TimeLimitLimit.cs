/*
 * Call proxy; reads the limit of a time limit.
 */
namespace Ledger;

internal static partial class TimeLimitLimit
{
    internal static int Call(BelteRia.Acid.Interfaces.ITimeLimit timeLimit) => timeLimit.Limit;
}
