/*
 * Reports whether a primitive kind counts as numeric. Integer, the eight sized signed and unsigned
 * integer kinds, F32, F64 and Decimal count; every other kind does not.
 */
using Reference = BelteRia.Reference;

namespace Ledger;

public static class PrimitiveChecks
{
    public static bool IsNumericPrimitive(Reference.Primitive primitive)
    {
        if (primitive != Reference.Primitive.Integer
            && primitive != Reference.Primitive.I8
            && primitive != Reference.Primitive.I16
            && primitive != Reference.Primitive.I32
            && primitive != Reference.Primitive.I64
            && primitive != Reference.Primitive.U8
            && primitive != Reference.Primitive.U16
            && primitive != Reference.Primitive.U32
            && primitive != Reference.Primitive.U64
            && primitive != Reference.Primitive.F32
            && primitive != Reference.Primitive.F64)
        {
            // Only kinds missing from the list reach this line, so Decimal is their last way to
            // count as numeric, and Byte or String return false.
            return primitive == Reference.Primitive.Decimal;
        }
        return true;
    }
}
