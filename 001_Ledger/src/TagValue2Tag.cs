/*
 * Call proxy; reads the tag of a model tag.
 */
namespace Ledger;

internal static partial class TagValue2Tag
{
    internal static string Invoke(ITagValue2 tag) => tag.Tag;
}
