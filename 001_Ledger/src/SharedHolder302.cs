/*
 * Call proxy; reads the tag of an attribute tag.
 */
namespace Ledger;

internal static partial class SharedHolder302
{
    internal static string Invoke(ITaggedValue tag) => tag.Tag;
}
