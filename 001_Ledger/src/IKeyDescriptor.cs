/*
 * The descriptor that a writer keeps for one symbol key.
 */
namespace Ledger;

public partial interface IKeyDescriptor
{
    IOrdinalEntry Symbol { get; }
}
