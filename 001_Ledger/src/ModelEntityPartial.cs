/*
 * Call proxy; reads whether an entity is partial.
 */
namespace Ledger;

internal static partial class ModelEntityPartial
{
    internal static bool Invoke(IModelEntity entity) => entity.Partial;
}
