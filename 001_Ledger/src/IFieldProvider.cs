/*
 * A provider of fields.
 */
namespace Ledger;

public partial interface IFieldProvider
{
    IOrdinalEntry CreateField();

    IContractNode Field { get; }
}
