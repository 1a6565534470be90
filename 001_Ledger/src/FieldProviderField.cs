/*
 * Call proxy; reads the field node of a field provider.
 */
namespace Ledger;

internal static partial class FieldProviderField
{
    internal static IContractNode Invoke(IFieldProvider provider) => provider.Field;
}
