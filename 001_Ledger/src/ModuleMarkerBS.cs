/*
 * Call proxy; the endpoints of an account record.
 */
namespace Ledger;

internal static partial class ModuleMarkerBS
{
    internal static System.Collections.Generic.IEnumerable<IEndpoint2> Get(IAccountRecord account) => account.Endpoints;
}
