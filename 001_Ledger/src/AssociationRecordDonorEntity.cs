/*
 * Call proxy; reads the donor entity of an association.
 */
namespace Ledger;

internal static partial class AssociationRecordDonorEntity
{
    internal static IModelEntity Invoke(IAssociationRecord association) => association.DonorEntity;
}
