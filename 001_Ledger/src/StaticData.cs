/*
 * Call proxy; the unset transaction record.
 */
namespace Ledger;

internal static partial class StaticData
{
    internal static readonly ITransactionRecord Null = null;
}
