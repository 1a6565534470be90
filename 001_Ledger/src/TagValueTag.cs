/*
 * Call proxy; reads the tag of an association tag.
 */
namespace Ledger;

internal static partial class TagValueTag
{
    internal static string Invoke(ITagValue tag) => tag.Tag;
}
