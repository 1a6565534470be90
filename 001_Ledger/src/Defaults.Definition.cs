/*
 * The transaction definition Prime starts from before a .txn entry is read: none, so a
 * ledger without one is refused.
 */
namespace Ledger;

internal static partial class Defaults
{
    internal static readonly ITransactionDefinition EmptyDefinition = null!;
}
