/*
 * Call proxy; the status of a ping reply.
 */
namespace Ledger;

internal static partial class StaticHolder65
{
    internal static int Call() => StatusCode.OK.Value;
}
