/*
 * Call proxy; whether a field is required (a null value is then refused).
 */
namespace Ledger;

internal static partial class FieldDescriptor4Required
{
    internal static bool Get(IFieldDescriptor4 field) => field.Required;
}
