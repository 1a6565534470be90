/*
 * Call proxy; reads the element tags of an entity.
 */
namespace Ledger;

internal static partial class ModelEntityElementTags
{
    internal static System.Collections.Generic.IEnumerable<ITagPair> Invoke(IModelEntity entity) => entity.ElementTags;
}
