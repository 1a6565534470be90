/*
 * Call proxy; reads the id (origin) of an entity.
 */
namespace Ledger;

internal static partial class EntityIdGetter
{
    internal static string Call(IModelEntity entity) => entity.Origin;
}
