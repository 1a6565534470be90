/*
 * Gap: the name of a descriptor, which LocalizedEntry orders by (its invariant description).
 */
namespace Ledger;

public partial interface IDescriptor
{
    string Name();
}
