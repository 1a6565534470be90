/*
 * Gap: a field descriptor (FieldDescriptor); MethodDescriptor and ContractDescriptor find a
 * signature by its Name.
 */
namespace Ledger;

public partial interface IFieldDescriptor4
{
    string Name { get; }
}
