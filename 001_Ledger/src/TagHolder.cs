/*
 * Call proxy; reads the value of an attribute tag.
 */
namespace Ledger;

internal static partial class TagHolder
{
    internal static string Invoke(ITaggedValue tag) => tag.Value;
}
