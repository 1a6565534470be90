/*
 * Call proxy; reads whether an entity is partial.
 */
namespace Ledger;

internal static partial class InstanceHolder692
{
    internal static bool Invoke(IModelEntity entity) => entity.Partial;
}
