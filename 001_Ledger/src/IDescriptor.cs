/*
 * A descriptor of a ledger element.
 */
namespace Ledger;

public partial interface IDescriptor
{
}
