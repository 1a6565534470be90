/*
 * Call proxy; reads the limitation kind of a time limit.
 */
namespace Ledger;

internal static partial class TimeLimitLimitation
{
    internal static BelteRia.Reference.Limitation Call(BelteRia.Acid.Interfaces.ITimeLimit timeLimit) => timeLimit.Limitation;
}
