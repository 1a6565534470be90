/*
 * Call proxy; sets the acidity (state) of a revision record.
 */
namespace Ledger;

internal static partial class TransactionRecordAciditySetter
{
    internal static void Invoke(ITransactionRecord revision, BelteRia.Reference.Acidity acidity) => revision.Acidity = acidity;
}
