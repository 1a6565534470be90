/*
 * Call proxy; reads the host entity id of an association.
 */
namespace Ledger;

internal static partial class SourceIdGetter
{
    internal static string Call(IAssociationRecord association) => association.Host;
}
