/*
 * Call proxy; the status of a registry dump reply (its write statistics).
 */
namespace Ledger;

internal static partial class RegistryDumpReplyStatus
{
    internal static int Call() => StatusCode.OK.Value;
}
