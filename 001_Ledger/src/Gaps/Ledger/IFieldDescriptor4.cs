/*
 * Gap: a field descriptor.
 */
namespace Ledger;

public partial interface IFieldDescriptor4
{
}
