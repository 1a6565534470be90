/*
 * Call proxy; the balance mode of an account record.
 */
namespace Ledger;

internal static partial class AccountRecordBalance
{
    internal static ExportFormat Get(IAccountRecord account) => account.Balance;
}
