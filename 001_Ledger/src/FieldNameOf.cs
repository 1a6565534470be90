/*
 * Call proxy; the name of a field descriptor.
 */
namespace Ledger;

internal static partial class FieldNameOf
{
    internal static string Invoke(IFieldDescriptor4 field) => field.Name;
}
