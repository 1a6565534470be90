/*
 * Call proxy; reads the revision key of a content key.
 */
namespace Ledger;

internal static partial class ZipKeyRevisionKey
{
    internal static long Call(ZipKey key) => key.RevisionKey;

    internal static long Invoke(ZipKey key) => key.RevisionKey;

    internal static long Apply(ZipKey key) => key.RevisionKey;
}
