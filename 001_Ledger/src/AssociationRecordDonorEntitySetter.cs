/*
 * Call proxy; sets the donor entity of an association.
 */
namespace Ledger;

internal static partial class AssociationRecordDonorEntitySetter
{
    internal static void Call(IAssociationRecord association, IModelEntity entity) => association.DonorEntity = entity;
}
