/*
 * Gap: a descriptor of a ledger element (a term, as LocalizedEntry holds it), with its contract
 * nodes.
 */
namespace Ledger;

public partial interface IDescriptor
{
    System.Collections.Generic.IEnumerable<IContractNode> Items();
}
