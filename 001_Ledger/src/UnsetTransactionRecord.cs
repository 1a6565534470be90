/*
 * Call proxy; the unset transaction record.
 */
namespace Ledger;

internal static partial class UnsetTransactionRecord
{
    internal static readonly ITransactionRecord Null = null;
}
