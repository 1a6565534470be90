/*
 * Call proxy; the ordinal of a field descriptor (GraphLoader).
 */
namespace Ledger;

internal static partial class FieldDescriptorOrdinal
{
    internal static int Invoke(IFieldDescriptor field) => field.Ordinal;
}
