/*
 * Call proxy; the unset byte array.
 */
namespace Ledger;

internal static partial class UnsetBytes
{
    internal static readonly byte[] Null = null;
}
