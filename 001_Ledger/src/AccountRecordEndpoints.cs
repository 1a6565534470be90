/*
 * Call proxy; the endpoints of an account record.
 */
namespace Ledger;

internal static partial class AccountRecordEndpoints
{
    internal static System.Collections.Generic.IEnumerable<IEndpoint2> Get(IAccountRecord account) => account.Endpoints;
}
