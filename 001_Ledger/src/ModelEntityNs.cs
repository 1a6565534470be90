/*
 * Call proxy; reads the namespace of an entity, the key of its alias.
 */
namespace Ledger;

internal static partial class ModelEntityNs
{
    internal static string Invoke(IModelEntity entity) => entity.Ns;
    internal static string Get(IModelEntity entity) => Invoke(entity);
}
