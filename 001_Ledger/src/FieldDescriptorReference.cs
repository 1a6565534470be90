/*
 * Call proxy; tells whether a field is a reference.
 */
#nullable enable
namespace Ledger;

internal static partial class FieldDescriptorReference
{
    internal static bool Get(IFieldDescriptor field) => field.Reference;

    internal static bool Invoke(IFieldDescriptor field) => field.Reference;
}
