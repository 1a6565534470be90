/*
 * Call proxy; a field's name, which is the name of the record property that holds its value.
 */
namespace Ledger;

internal static partial class FieldDescriptor4Name
{
    internal static string Get(IFieldDescriptor4 field) => field.Name;
    internal static string Invoke(IFieldDescriptor4 field) => field.Name;
}
