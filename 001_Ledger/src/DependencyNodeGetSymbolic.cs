/*
 * Call proxy; asks a writer for the key descriptor of a symbol key.
 */
namespace Ledger;

internal static partial class DependencyNodeGetSymbolic
{
    internal static IKeyDescriptor Invoke(IDependencyNode manager, int key) => manager.GetSymbolic(key);
}
