/*
 * Call proxy; reads the linear id of an attribute tag.
 */
namespace Ledger;

internal static partial class TaggedValueLinearId8
{
    internal static string Invoke(ITaggedValue tag) => tag.LinearId8;
}
