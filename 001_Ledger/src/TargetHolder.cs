/*
 * Call proxy; reads the host entity id of an association.
 */
namespace Ledger;

internal static partial class TargetHolder
{
    internal static string Invoke(IAssociationRecord association) => association.Host;
}
