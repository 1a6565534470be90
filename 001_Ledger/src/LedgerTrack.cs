/*
 * Call proxy; the latest revision the ledger tracks for a program key, or null.
 */
namespace Ledger;

internal static partial class LedgerTrack
{
    internal static ITransactionRecord? Invoke(ILedger ledger, long programKey) => ledger.Track(programKey);
}
