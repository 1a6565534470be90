/*
 * Call proxy; reads the symbol of a key descriptor.
 */
namespace Ledger;

internal static partial class InstanceHolder01
{
    internal static IOrdinalEntry Run(IKeyDescriptor key) => key.Symbol;
}
