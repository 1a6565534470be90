/*
 * Call proxy; reads the linear id of an association.
 */
namespace Ledger;

internal static partial class AssociationRecordLinearId8
{
    internal static string Invoke(IAssociationRecord association) => association.LinearId8;
    internal static string Get(IAssociationRecord association) => Invoke(association);
}
