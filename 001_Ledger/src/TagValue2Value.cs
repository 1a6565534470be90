/*
 * Call proxy; reads the value of a model tag.
 */
namespace Ledger;

internal static partial class TagValue2Value
{
    internal static string Invoke(ITagValue2 tag) => tag.Value;
}
