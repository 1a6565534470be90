/*
 * Call proxy; views a value as a field provider, or gives null.
 */
namespace Ledger;

internal static partial class StructuredConverter
{
    internal static IFieldProvider Convert(object value) => value as IFieldProvider;
}
