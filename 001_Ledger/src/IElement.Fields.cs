/*
 * The fields of an element that RevisionWriter and SearchIndex read (ProgramElement holds
 * them).
 */
namespace Ledger;

public partial interface IElement
{
    System.Collections.Generic.IEnumerable<IContractNode> GetFields();

    IContractNode GetSelectedField();
}
