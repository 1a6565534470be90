/*
 * Call proxy; reads the aggregate lock of an association.
 */
namespace Ledger;

internal static partial class AssociationRecordAggLock
{
    internal static BelteRia.Reference.AggLock Invoke(IAssociationRecord association) => association.AggLock;
}
