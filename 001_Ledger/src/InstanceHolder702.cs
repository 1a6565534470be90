/*
 * Call proxy; sets the origin ordinal of an entity.
 */
namespace Ledger;

internal static partial class InstanceHolder702
{
    internal static void Invoke(IModelEntity entity, int origin) => entity.OriginOrdinal = origin;
}
