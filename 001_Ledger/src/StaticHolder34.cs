/*
 * Call proxy; sets the acidity of a transaction definition.
 */
namespace Ledger;

internal static partial class StaticHolder34
{
    internal static void Invoke(ITransactionDefinition transaction, BelteRia.Reference.Acidity acidity) => transaction.Acidity = acidity;
}
