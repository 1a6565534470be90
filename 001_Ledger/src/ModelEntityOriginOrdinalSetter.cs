/*
 * Call proxy; sets the origin ordinal of an entity.
 */
namespace Ledger;

internal static partial class ModelEntityOriginOrdinalSetter
{
    internal static void Invoke(IModelEntity entity, int origin) => entity.OriginOrdinal = origin;
}
