/*
 * Call proxy; reads the program id of an association.
 */
namespace Ledger;

internal static partial class AssociationRecordProgramId
{
    internal static string Invoke(IAssociationRecord association) => association.ProgramId;
}
