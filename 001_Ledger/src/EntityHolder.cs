/*
 * Call proxy; reads the origin id of an entity.
 */
namespace Ledger;

internal static partial class EntityHolder
{
    internal static string Get(IModelEntity entity) => entity.Origin;
    internal static string Call(IModelEntity entity) => entity.Origin;
}
