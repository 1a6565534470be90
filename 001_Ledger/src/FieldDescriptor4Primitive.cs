/*
 * Call proxy; a field's primitive kind.
 */
namespace Ledger;

internal static partial class FieldDescriptor4Primitive
{
    internal static BelteRia.Reference.Primitive Get(IFieldDescriptor4 field) => field.Primitive;
}
