/*
 * Call proxy; the status of the profile reply, which has no body.
 */
namespace Ledger;

internal static partial class InstanceHolder474
{
    internal static int Call() => StatusCode.NOCONTENT.Value;
}
