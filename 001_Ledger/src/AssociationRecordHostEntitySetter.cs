/*
 * Call proxy; sets the host entity of an association.
 */
namespace Ledger;

internal static partial class AssociationRecordHostEntitySetter
{
    internal static void Call(IAssociationRecord association, IModelEntity entity) => association.HostEntity = entity;
}
