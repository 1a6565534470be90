/*
 * Call proxy; the stored content key of a keyed content.
 */
namespace Ledger;

internal static partial class KeyedContentZipKey
{
    internal static ZipKey Invoke(IProgramKeyed keyed) => keyed.ZipKey;
    internal static ZipKey Apply(IProgramKeyed keyed) => keyed.ZipKey;
}
