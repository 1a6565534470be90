/*
 * Call proxy; whether a field is required (a null value is then refused).
 */
namespace Ledger;

internal static partial class SharedHolder222
{
    internal static bool Get(IFieldDescriptor4 field) => field.Required;
}
