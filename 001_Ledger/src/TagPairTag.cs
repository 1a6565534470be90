/*
 * Call proxy; reads the tag of an element tag.
 */
namespace Ledger;

internal static partial class TagPairTag
{
    internal static string Invoke(ITagPair tag) => tag.Tag;
}
