/*
 * A writer that the host creates and allocates.
 */
namespace Ledger;

public partial interface IDependencyNode
{
    IKeyDescriptor GetSymbolic(int key);

    IFieldProvider? FindStructure(IFieldProvider prototype);
}
