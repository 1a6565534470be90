/*
 * Call proxy; the bound type behind a plain (non-reference) field descriptor (GraphLoader).
 */
namespace Ledger;

internal static partial class FieldDescriptorFieldCache
{
    internal static ITypeMetadata Invoke(IFieldDescriptor field) => field.FieldCache!;
}
