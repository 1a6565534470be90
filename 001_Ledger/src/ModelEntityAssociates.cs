/*
 * Call proxy; reads the associations of an entity.
 */
namespace Ledger;

internal static partial class ModelEntityAssociates
{
    internal static System.Collections.Generic.IEnumerable<IAssociationRecord> Call(IModelEntity entity) => entity.Associates;

    internal static System.Collections.Generic.IEnumerable<IAssociationRecord> Invoke(IModelEntity entity) => Call(entity);

    internal static System.Collections.Generic.IEnumerable<IAssociationRecord> Get(IModelEntity entity) => Call(entity);
}
