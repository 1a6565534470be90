/*
 * The field list of a descriptor that RevisionWriter and SearchIndex read and replace
 * (LocalizedEntry holds them).
 */
namespace Ledger;

public partial interface IDescriptor
{
    System.Collections.Generic.IEnumerable<IContractNode> Items();

    int Count();

    void SetItems(System.Collections.Generic.IEnumerable<IContractNode> items);

    string Name();
}
