/*
 * Call proxy; reads the cardinality of an association.
 */
namespace Ledger;

internal static partial class AssociationRecordCardinality
{
    internal static BelteRia.Reference.Cardinality Invoke(IAssociationRecord association) => association.Cardinality;
}
