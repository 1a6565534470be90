/*
 * Call proxy; reads the linear id of an element tag.
 */
namespace Ledger;

internal static partial class TagPairLinearId8
{
    internal static string Invoke(ITagPair tag) => tag.LinearId8;
}
