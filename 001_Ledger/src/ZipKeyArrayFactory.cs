/*
 * Call proxy; makes an array of content keys.
 */
namespace Ledger;

internal static partial class ZipKeyArrayFactory
{
    internal static ZipKey[] Create(int length) => new ZipKey[length];
}
