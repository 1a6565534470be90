/*
 * Call proxy; reads the primitive kind of a column.
 */
namespace Ledger;

internal static partial class ColumnDescriptorPrimitive
{
    internal static BelteRia.Reference.Primitive PrimitiveOf(ColumnDescriptor column) => column.Primitive;
}
