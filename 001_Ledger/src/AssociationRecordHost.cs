/*
 * Call proxy; reads the host entity id of an association.
 */
namespace Ledger;

internal static partial class AssociationRecordHost
{
    internal static string Call(IAssociationRecord association) => association.Host;
    internal static string Invoke(IAssociationRecord association) => association.Host;
}
