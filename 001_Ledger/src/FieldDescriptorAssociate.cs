/*
 * Call proxy; reads the reference a field is associated with.
 */
#nullable enable
namespace Ledger;

internal static partial class FieldDescriptorAssociate
{
    internal static IReferenceInfo? Get(IFieldDescriptor field) => field.Associate;

    internal static IReferenceInfo? Invoke(IFieldDescriptor field) => field.Associate;
}
