/*
 * Call proxy; reads the symbol of a key descriptor.
 */
namespace Ledger;

internal static partial class SharedHolder472
{
    internal static IOrdinalEntry Invoke(IKeyDescriptor descriptor) => descriptor.Symbol;
}
