/*
 * Call proxy; tells whether an entity is included.
 */
namespace Ledger;

internal static partial class ModelEntityInclude
{
    internal static bool Invoke(IModelEntity entity) => entity.Include;
}
