/*
 * Call proxy; reads the address of a ping request.
 */
namespace Ledger;

internal static partial class PingApiUri
{
    internal static string Invoke(PingApi ping) => ping.Uri;
}
