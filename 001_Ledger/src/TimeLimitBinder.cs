/*
 * Call proxy; sets the time limit of a transaction definition.
 */
namespace Ledger;

internal static partial class TimeLimitBinder
{
    internal static void Invoke(ITransactionDefinition transaction, BelteRia.Acid.Interfaces.ITimeLimit timeLimit) => transaction.TimeLimit = timeLimit;
}
