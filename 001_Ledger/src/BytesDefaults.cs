/*
 * Call proxy; the unset byte array.
 */
namespace Ledger;

internal static partial class BytesDefaults
{
    internal static readonly byte[] Null = null;
}
