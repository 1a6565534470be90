/*
 * Call proxy; reads the host entity of an association.
 */
namespace Ledger;

internal static partial class AssociationRecordHostEntity
{
    internal static IModelEntity Invoke(IAssociationRecord association) => association.HostEntity;
}
