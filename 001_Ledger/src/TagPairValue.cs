/*
 * Call proxy; reads the value of an element tag.
 */
namespace Ledger;

internal static partial class TagPairValue
{
    internal static string Invoke(ITagPair tag) => tag.Value;
}
