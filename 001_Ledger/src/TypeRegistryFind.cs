/*
 * Call proxy; the concrete type registered for an interface and contract code, or null.
 */
namespace Ledger;

internal static partial class TypeRegistryFind
{
    internal static System.Type? Get(ITypeRegistry registry, string? interfaceName, int pcr) => registry.Find(interfaceName, pcr);
}
