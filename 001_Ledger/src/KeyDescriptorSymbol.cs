/*
 * Call proxy; reads the symbol of a key descriptor.
 */
namespace Ledger;

internal static partial class KeyDescriptorSymbol
{
    internal static IOrdinalEntry Run(IKeyDescriptor key) => key.Symbol;
    internal static IOrdinalEntry Invoke(IKeyDescriptor descriptor) => descriptor.Symbol;
}
