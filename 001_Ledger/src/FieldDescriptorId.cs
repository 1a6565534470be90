/*
 * Call proxy; reads the id of a field descriptor.
 */
namespace Ledger;

internal static partial class FieldDescriptorId
{
    internal static global::BelteRia.Identity.ShortId Get(IFieldDescriptor field) => field.Id;
}
