/*
 * Call proxy; reads the limit of a time limit.
 */
namespace Ledger;

internal static partial class JoinBuffer
{
    internal static int Call(BelteRia.Acid.Interfaces.ITimeLimit timeLimit) => timeLimit.Limit;
}
