/*
 * Call proxy; reads the value of an association tag.
 */
namespace Ledger;

internal static partial class TagValueValue
{
    internal static string Invoke(ITagValue tag) => tag.Value;
}
