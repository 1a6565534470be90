/*
 * Call proxy; the unset memory stream.
 */
namespace Ledger;

internal static partial class StreamDefaults
{
    internal static readonly System.IO.MemoryStream Null = null;
}
