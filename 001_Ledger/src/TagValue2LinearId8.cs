/*
 * Call proxy; reads the linear id of a model tag.
 */
namespace Ledger;

internal static partial class TagValue2LinearId8
{
    internal static string Invoke(ITagValue2 tag) => tag.LinearId8;
}
