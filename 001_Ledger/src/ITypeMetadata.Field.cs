namespace Ledger;

public partial interface ITypeMetadata
{
    IContractNode Field { get; }
}
