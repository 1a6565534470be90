/*
 * Call proxy; the unset memory stream.
 */
namespace Ledger;

internal static partial class UnsetStream
{
    internal static readonly System.IO.MemoryStream Null = null;
}
