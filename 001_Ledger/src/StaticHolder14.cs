/*
 * Call proxy; reads the linear id of a revision record.
 */
namespace Ledger;

internal static partial class StaticHolder14
{
    internal static string Call(ITransactionRecord revision) => revision.LinearId8;
}
