/*
 * Call proxy; reads the name of a field descriptor.
 */
namespace Ledger;

internal static partial class FieldDescriptorName
{
    internal static string Get(IFieldDescriptor field) => field.Name;

    internal static string Invoke(IFieldDescriptor field) => field.Name;
}
