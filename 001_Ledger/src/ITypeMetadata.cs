/*
 * The metadata of a bound type.
 */
namespace Ledger;

public partial interface ITypeMetadata
{
    int Ordinal { get; }
}
