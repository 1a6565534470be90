/*
 * Call proxy; whether a field descriptor is required (GraphLoader).
 */
namespace Ledger;

internal static partial class FieldDescriptorRequired
{
    internal static bool Invoke(IFieldDescriptor field) => field.Required;
}
