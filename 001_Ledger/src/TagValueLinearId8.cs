/*
 * Call proxy; reads the linear id of an association tag.
 */
namespace Ledger;

internal static partial class TagValueLinearId8
{
    internal static string Invoke(ITagValue tag) => tag.LinearId8;
}
