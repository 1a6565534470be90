/*
 * Call proxy; the sync session the ledger holds for a program key (inserted when missing unless failOnMissing).
 */
namespace Ledger;

internal static partial class LedgerFind
{
    internal static ISyncSession2 Apply(ILedger ledger, long programKey, bool failOnMissing) => ledger.Find(programKey, failOnMissing);
}
