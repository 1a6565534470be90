/*
 * Call proxy; reads the tag of an attribute tag.
 */
namespace Ledger;

internal static partial class TaggedValueTag
{
    internal static string Invoke(ITaggedValue tag) => tag.Tag;
}
