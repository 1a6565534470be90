/*
 * Call proxy; the status of a registry dump reply (its write statistics).
 */
namespace Ledger;

internal static partial class StaticHolder33
{
    internal static int Call() => StatusCode.OK.Value;
}
