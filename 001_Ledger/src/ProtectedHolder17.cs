/*
 * Call proxy; the balance mode of an account record.
 */
namespace Ledger;

internal static partial class ProtectedHolder17
{
    internal static ExportFormat Get(IAccountRecord account) => account.Balance;
}
