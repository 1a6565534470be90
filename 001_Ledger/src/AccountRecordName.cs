/*
 * Call proxy; the name of an account record, a ShortId as text.
 */
namespace Ledger;

internal static partial class AccountRecordName
{
    internal static string Get(IAccountRecord account) => account.Name;
}
