/*
 * Evaluates one binary arithmetic operator on two boxed operands for a chosen primitive kind. The
 * outer switch picks the CheckedArithmetic method from the operator kind. The inner switch
 * converts both operands to the CLR type for that primitive with Convert. For integer kinds it
 * then wraps each operand with the matching From factory before the call. Only the F32 and F64
 * paths report through the overflow flag. Every other failure surfaces as an exception, thrown by
 * the conversion, by CheckedArithmetic or by the not-supported defaults.
 */
using System;
using Reference = BelteRia.Reference;

namespace Ledger;

/// <summary>
/// Holds no fields, so each result depends only on the arguments and on the CheckedArithmetic and
/// value-wrapper members it calls. The error messages interpolate the operator kind and the
/// primitive, so a rejected request names both.
/// </summary>
public static class OperatorEvaluator
{
    /// <summary>
    /// Returns the result boxed as object. Each of the five operator arms calls the
    /// CheckedArithmetic method of its name.
    /// Only the Add arm accepts Byte, which goes to Pair on two chars, and String, which goes
    /// to Add on two strings. Any other operator with Byte or String, or a primitive with no arm
    /// such as Integer, reaches the inner default and throws. An operator kind outside these five
    /// throws from the outer default.
    /// </summary>
    public static object EvaluateOperator(object left, object right, OperatorKind kind, Reference.Primitive primitive, out bool overflow)
    {
        // Assigned first because C# requires an out parameter to be set on every return path, and
        // only the F32 and F64 arms pass it on. An I32 sum therefore always returns with the flag
        // false, while an F64 sum lets CheckedArithmetic.Add set it. When a path throws, no result
        // is returned, and the flag is never seen by the caller.
        overflow = false;
        // Operands are converted with Convert. An int 300 passed for U8 makes Convert.ToByte throw
        // OverflowException before any arithmetic runs. A double 2.5 passed for I32 rounds to even
        // and becomes 2, while 3.5 becomes 4. A null operand converts to zero for the numeric
        // types, so Divide or Remainder on an integer kind with a null right side passes a zero
        // divisor to CheckedArithmetic. Strings are parsed with the current culture and throw
        // FormatException when they are not numbers. Each arm casts to object so that all arms
        // yield one switch type.
        return kind switch
        {
            OperatorKind.Add => primitive switch
            {
                Reference.Primitive.Byte => (object)CheckedArithmetic.Pair(Convert.ToChar(left), Convert.ToChar(right)),
                Reference.Primitive.I8 => (object)CheckedArithmetic.Add(SByteValue.From(Convert.ToSByte(left)), SByteValue.From(Convert.ToSByte(right))),
                Reference.Primitive.U8 => (object)CheckedArithmetic.Add(ByteValue.From(Convert.ToByte(left)), ByteValue.From(Convert.ToByte(right))),
                Reference.Primitive.I16 => (object)CheckedArithmetic.Add(Int16Value.From(Convert.ToInt16(left)), Int16Value.From(Convert.ToInt16(right))),
                Reference.Primitive.U16 => (object)CheckedArithmetic.Add(UInt16Value.From(Convert.ToUInt16(left)), UInt16Value.From(Convert.ToUInt16(right))),
                Reference.Primitive.I32 => (object)CheckedArithmetic.Add(Int32Value.From(Convert.ToInt32(left)), Int32Value.From(Convert.ToInt32(right))),
                Reference.Primitive.U32 => (object)CheckedArithmetic.Add(UInt32Value.From(Convert.ToUInt32(left)), UInt32Value.From(Convert.ToUInt32(right))),
                Reference.Primitive.I64 => (object)CheckedArithmetic.Add(Int64Value.From(Convert.ToInt64(left)), Int64Value.From(Convert.ToInt64(right))),
                Reference.Primitive.U64 => (object)CheckedArithmetic.Add(UInt64Value.From(Convert.ToUInt64(left)), UInt64Value.From(Convert.ToUInt64(right))),
                Reference.Primitive.F32 => (object)CheckedArithmetic.Add(Convert.ToSingle(left), Convert.ToSingle(right), out overflow),
                Reference.Primitive.F64 => (object)CheckedArithmetic.Add(Convert.ToDouble(left), Convert.ToDouble(right), out overflow),
                Reference.Primitive.Decimal => (object)CheckedArithmetic.Add(Convert.ToDecimal(left), Convert.ToDecimal(right)),
                Reference.Primitive.String => (object)CheckedArithmetic.Add(Convert.ToString(left), Convert.ToString(right)),
                _ => throw new Exception($"Conformity.Confoorms.Operator '{kind}' Primitive {primitive} not supported")
            },
            OperatorKind.Subtract => primitive switch
            {
                Reference.Primitive.I8 => (object)CheckedArithmetic.Subtract(SByteValue.From(Convert.ToSByte(left)), SByteValue.From(Convert.ToSByte(right))),
                Reference.Primitive.U8 => (object)CheckedArithmetic.Subtract(ByteValue.From(Convert.ToByte(left)), ByteValue.From(Convert.ToByte(right))),
                Reference.Primitive.I16 => (object)CheckedArithmetic.Subtract(Int16Value.From(Convert.ToInt16(left)), Int16Value.From(Convert.ToInt16(right))),
                Reference.Primitive.U16 => (object)CheckedArithmetic.Subtract(UInt16Value.From(Convert.ToUInt16(left)), UInt16Value.From(Convert.ToUInt16(right))),
                Reference.Primitive.I32 => (object)CheckedArithmetic.Subtract(Int32Value.From(Convert.ToInt32(left)), Int32Value.From(Convert.ToInt32(right))),
                Reference.Primitive.U32 => (object)CheckedArithmetic.Subtract(UInt32Value.From(Convert.ToUInt32(left)), UInt32Value.From(Convert.ToUInt32(right))),
                Reference.Primitive.I64 => (object)CheckedArithmetic.Subtract(Int64Value.From(Convert.ToInt64(left)), Int64Value.From(Convert.ToInt64(right))),
                Reference.Primitive.U64 => (object)CheckedArithmetic.Subtract(UInt64Value.From(Convert.ToUInt64(left)), UInt64Value.From(Convert.ToUInt64(right))),
                Reference.Primitive.F32 => (object)CheckedArithmetic.Subtract(Convert.ToSingle(left), Convert.ToSingle(right), out overflow),
                Reference.Primitive.F64 => (object)CheckedArithmetic.Subtract(Convert.ToDouble(left), Convert.ToDouble(right), out overflow),
                Reference.Primitive.Decimal => (object)CheckedArithmetic.Subtract(Convert.ToDecimal(left), Convert.ToDecimal(right)),
                _ => throw new Exception($"Conformity.Confoorms.Operator '{kind}' Primitive {primitive} not supported")
            },
            OperatorKind.Multiply => primitive switch
            {
                Reference.Primitive.I8 => (object)CheckedArithmetic.Multiply(SByteValue.From(Convert.ToSByte(left)), SByteValue.From(Convert.ToSByte(right))),
                Reference.Primitive.U8 => (object)CheckedArithmetic.Multiply(ByteValue.From(Convert.ToByte(left)), ByteValue.From(Convert.ToByte(right))),
                Reference.Primitive.I16 => (object)CheckedArithmetic.Multiply(Int16Value.From(Convert.ToInt16(left)), Int16Value.From(Convert.ToInt16(right))),
                Reference.Primitive.U16 => (object)CheckedArithmetic.Multiply(UInt16Value.From(Convert.ToUInt16(left)), UInt16Value.From(Convert.ToUInt16(right))),
                Reference.Primitive.I32 => (object)CheckedArithmetic.Multiply(Int32Value.From(Convert.ToInt32(left)), Int32Value.From(Convert.ToInt32(right))),
                Reference.Primitive.U32 => (object)CheckedArithmetic.Multiply(UInt32Value.From(Convert.ToUInt32(left)), UInt32Value.From(Convert.ToUInt32(right))),
                Reference.Primitive.I64 => (object)CheckedArithmetic.Multiply(Int64Value.From(Convert.ToInt64(left)), Int64Value.From(Convert.ToInt64(right))),
                Reference.Primitive.U64 => (object)CheckedArithmetic.Multiply(UInt64Value.From(Convert.ToUInt64(left)), UInt64Value.From(Convert.ToUInt64(right))),
                Reference.Primitive.F32 => (object)CheckedArithmetic.Multiply(Convert.ToSingle(left), Convert.ToSingle(right), out overflow),
                Reference.Primitive.F64 => (object)CheckedArithmetic.Multiply(Convert.ToDouble(left), Convert.ToDouble(right), out overflow),
                Reference.Primitive.Decimal => (object)CheckedArithmetic.Multiply(Convert.ToDecimal(left), Convert.ToDecimal(right)),
                _ => throw new Exception($"Conformity.Confoorms.Operator '{kind}' Primitive {primitive} not supported")
            },
            OperatorKind.Divide => primitive switch
            {
                Reference.Primitive.I8 => (object)CheckedArithmetic.Divide(SByteValue.From(Convert.ToSByte(left)), SByteValue.From(Convert.ToSByte(right))),
                Reference.Primitive.U8 => (object)CheckedArithmetic.Divide(ByteValue.From(Convert.ToByte(left)), ByteValue.From(Convert.ToByte(right))),
                Reference.Primitive.I16 => (object)CheckedArithmetic.Divide(Int16Value.From(Convert.ToInt16(left)), Int16Value.From(Convert.ToInt16(right))),
                Reference.Primitive.U16 => (object)CheckedArithmetic.Divide(UInt16Value.From(Convert.ToUInt16(left)), UInt16Value.From(Convert.ToUInt16(right))),
                Reference.Primitive.I32 => (object)CheckedArithmetic.Divide(Int32Value.From(Convert.ToInt32(left)), Int32Value.From(Convert.ToInt32(right))),
                Reference.Primitive.U32 => (object)CheckedArithmetic.Divide(UInt32Value.From(Convert.ToUInt32(left)), UInt32Value.From(Convert.ToUInt32(right))),
                Reference.Primitive.I64 => (object)CheckedArithmetic.Divide(Int64Value.From(Convert.ToInt64(left)), Int64Value.From(Convert.ToInt64(right))),
                Reference.Primitive.U64 => (object)CheckedArithmetic.Divide(UInt64Value.From(Convert.ToUInt64(left)), UInt64Value.From(Convert.ToUInt64(right))),
                Reference.Primitive.F32 => (object)CheckedArithmetic.Divide(Convert.ToSingle(left), Convert.ToSingle(right), out overflow),
                Reference.Primitive.F64 => (object)CheckedArithmetic.Divide(Convert.ToDouble(left), Convert.ToDouble(right), out overflow),
                Reference.Primitive.Decimal => (object)CheckedArithmetic.Divide(Convert.ToDecimal(left), Convert.ToDecimal(right)),
                _ => throw new Exception($"Conformity.Confoorms.Operator '{kind}' Primitive {primitive} not supported")
            },
            OperatorKind.Remainder => primitive switch
            {
                Reference.Primitive.I8 => (object)CheckedArithmetic.Remainder(SByteValue.From(Convert.ToSByte(left)), SByteValue.From(Convert.ToSByte(right))),
                Reference.Primitive.U8 => (object)CheckedArithmetic.Remainder(ByteValue.From(Convert.ToByte(left)), ByteValue.From(Convert.ToByte(right))),
                Reference.Primitive.I16 => (object)CheckedArithmetic.Remainder(Int16Value.From(Convert.ToInt16(left)), Int16Value.From(Convert.ToInt16(right))),
                Reference.Primitive.U16 => (object)CheckedArithmetic.Remainder(UInt16Value.From(Convert.ToUInt16(left)), UInt16Value.From(Convert.ToUInt16(right))),
                Reference.Primitive.I32 => (object)CheckedArithmetic.Remainder(Int32Value.From(Convert.ToInt32(left)), Int32Value.From(Convert.ToInt32(right))),
                Reference.Primitive.U32 => (object)CheckedArithmetic.Remainder(UInt32Value.From(Convert.ToUInt32(left)), UInt32Value.From(Convert.ToUInt32(right))),
                Reference.Primitive.I64 => (object)CheckedArithmetic.Remainder(Int64Value.From(Convert.ToInt64(left)), Int64Value.From(Convert.ToInt64(right))),
                Reference.Primitive.U64 => (object)CheckedArithmetic.Remainder(UInt64Value.From(Convert.ToUInt64(left)), UInt64Value.From(Convert.ToUInt64(right))),
                Reference.Primitive.F32 => (object)CheckedArithmetic.Remainder(Convert.ToSingle(left), Convert.ToSingle(right), out overflow),
                Reference.Primitive.F64 => (object)CheckedArithmetic.Remainder(Convert.ToDouble(left), Convert.ToDouble(right), out overflow),
                Reference.Primitive.Decimal => (object)CheckedArithmetic.Remainder(Convert.ToDecimal(left), Convert.ToDecimal(right)),
                _ => throw new Exception($"Conformity.Confoorms.Operator '{kind}' Primitive {primitive} not supported")
            },
            _ => throw new Exception($"Conformity.Confoorms.Operator '{kind}' not supported")
        };
    }
}
