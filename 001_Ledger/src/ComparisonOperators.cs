/*
 * Decides whether two loosely typed values meet a comparison rule. The outer switch on
 * OperatorKind picks which OperatorComparisons method is called. The inner switch on Primitive
 * then picks the Convert call applied to both operands, so each comparison always runs on two
 * values of the same type. No state is kept between calls, so calls may come in any order. Any
 * rule outside the eight handled codes, or any Primitive outside the fourteen listed types, ends
 * in a System.Exception whose message names what was asked for.
 */
using System;
using BelteRia.Reference;

namespace Ledger
{
    /// <summary>
    /// Holds only the single static entry point and has no fields, so concurrent calls share
    /// nothing in this class.
    /// </summary>
    public static class ComparisonOperators
    {
        /// <summary>
        /// Returns the result of the chosen OperatorComparisons method on the two converted values.
        /// objectValue is always passed first and otherValue second, so swapping them changes the
        /// outcome of every ordering rule. Both values go through the same Convert call, so a
        /// caller can pass mixed types: an int 5 and a string "5" under Primitive.Int both reach
        /// the comparison as the int 5. Conversion failures such as FormatException,
        /// InvalidCastException or OverflowException are not caught here and reach the caller
        /// unchanged.
        /// </summary>
        public static bool Compare(
            object objectValue,
            object otherValue,
            OperatorKind confoorms,
            Primitive property
        )
        {
            // The operator is checked before the type. An unknown OperatorKind therefore fails
            // with the shorter message from the outer default even when property is also
            // unsupported, and no conversion is attempted in that case.
            switch (confoorms)
            {
                // Equal sends both converted values to AreEqual. Every inner case returns or
                // throws, which is what lets each outer case end without a break. A Primitive case
                // added to any inner switch must also return or throw, or the compiler rejects the
                // fall-through.
                case OperatorKind.Equal:
                    switch(property)
                    {
                        // Convert.ToChar accepts a one-character string or an integral code. A
                        // longer string makes it throw FormatException and a floating-point value
                        // makes it throw InvalidCastException, so Char is the strictest of the
                        // types here.
                        case Primitive.Char:return OperatorComparisons.AreEqual(Convert.ToChar(objectValue), Convert.ToChar(otherValue));
                        case Primitive.SByte:return OperatorComparisons.AreEqual(Convert.ToSByte(objectValue), Convert.ToSByte(otherValue));
                        // Convert.ToByte throws OverflowException for anything outside 0 to 255,
                        // so an operand of 300 or -1 ends the call instead of being clamped or
                        // wrapped.
                        case Primitive.Byte:return OperatorComparisons.AreEqual(Convert.ToByte(objectValue), Convert.ToByte(otherValue));
                        case Primitive.Short:return OperatorComparisons.AreEqual(Convert.ToInt16(objectValue), Convert.ToInt16(otherValue));
                        case Primitive.UShort:return OperatorComparisons.AreEqual(Convert.ToUInt16(objectValue), Convert.ToUInt16(otherValue));
                        // Fractional inputs are rounded half to even before comparing. With
                        // objectValue 2.5 and otherValue 2, Convert.ToInt32 gives 2 for both, so
                        // AreEqual receives 2 and 2 and never sees the fraction.
                        case Primitive.Int:return OperatorComparisons.AreEqual(Convert.ToInt32(objectValue), Convert.ToInt32(otherValue));
                        case Primitive.UInt:return OperatorComparisons.AreEqual(Convert.ToUInt32(objectValue), Convert.ToUInt32(otherValue));
                        case Primitive.Long:return OperatorComparisons.AreEqual(Convert.ToInt64(objectValue), Convert.ToInt64(otherValue));
                        case Primitive.ULong:return OperatorComparisons.AreEqual(Convert.ToUInt64(objectValue), Convert.ToUInt64(otherValue));
                        // Doubles are narrowed to single precision first. For example, 1.0 and
                        // 1.00000001 both become 1f, so they reach AreEqual as the same value here
                        // while staying distinct under Primitive.Double.
                        case Primitive.Float:return OperatorComparisons.AreEqual(Convert.ToSingle(objectValue), Convert.ToSingle(otherValue));
                        case Primitive.Double:return OperatorComparisons.AreEqual(Convert.ToDouble(objectValue), Convert.ToDouble(otherValue));
                        case Primitive.Decimal:return OperatorComparisons.AreEqual(Convert.ToDecimal(objectValue), Convert.ToDecimal(otherValue));
                        // Numbers and dates become text through Convert.ToString, which formats
                        // with the current culture. The same pair can therefore compare
                        // differently on machines with different culture settings. A null operand
                        // is converted without throwing.
                        case Primitive.String:return OperatorComparisons.AreEqual(Convert.ToString(objectValue), Convert.ToString(otherValue));
                        // A string operand is parsed with the current culture. A numeric operand
                        // such as an int makes Convert.ToDateTime throw InvalidCastException, so
                        // only DateTime values or parseable date text work here.
                        case Primitive.DateTime:return OperatorComparisons.AreEqual(Convert.ToDateTime(objectValue), Convert.ToDateTime(otherValue));

                        // Reached only for a Primitive value not listed above. The message
                        // includes both the operator code and the type, so the failing combination
                        // can be read from the exception alone. The same text is repeated in every
                        // inner default.
                        default:throw new Exception($"Conformity.Confoorms.Operator '{confoorms}' Primitive {property} not supported");
                    }
                   
                // NotEqual uses the same fourteen conversions as Equal but calls AreNotEqual.
                case OperatorKind.NotEqual:
                    switch(property)
                    {
                        case Primitive.Char:return OperatorComparisons.AreNotEqual(Convert.ToChar(objectValue), Convert.ToChar(otherValue));
                        case Primitive.SByte:return OperatorComparisons.AreNotEqual(Convert.ToSByte(objectValue), Convert.ToSByte(otherValue));
                        case Primitive.Byte:return OperatorComparisons.AreNotEqual(Convert.ToByte(objectValue), Convert.ToByte(otherValue));
                        case Primitive.Short:return OperatorComparisons.AreNotEqual(Convert.ToInt16(objectValue), Convert.ToInt16(otherValue));
                        case Primitive.UShort:return OperatorComparisons.AreNotEqual(Convert.ToUInt16(objectValue), Convert.ToUInt16(otherValue));
                        case Primitive.Int:return OperatorComparisons.AreNotEqual(Convert.ToInt32(objectValue), Convert.ToInt32(otherValue));
                        case Primitive.UInt:return OperatorComparisons.AreNotEqual(Convert.ToUInt32(objectValue), Convert.ToUInt32(otherValue));
                        case Primitive.Long:return OperatorComparisons.AreNotEqual(Convert.ToInt64(objectValue), Convert.ToInt64(otherValue));
                        case Primitive.ULong:return OperatorComparisons.AreNotEqual(Convert.ToUInt64(objectValue), Convert.ToUInt64(otherValue));
                        case Primitive.Float:return OperatorComparisons.AreNotEqual(Convert.ToSingle(objectValue), Convert.ToSingle(otherValue));
                        case Primitive.Double:return OperatorComparisons.AreNotEqual(Convert.ToDouble(objectValue), Convert.ToDouble(otherValue));
                        case Primitive.Decimal:return OperatorComparisons.AreNotEqual(Convert.ToDecimal(objectValue), Convert.ToDecimal(otherValue));
                        case Primitive.String:return OperatorComparisons.AreNotEqual(Convert.ToString(objectValue), Convert.ToString(otherValue));
                        case Primitive.DateTime:return OperatorComparisons.AreNotEqual(Convert.ToDateTime(objectValue), Convert.ToDateTime(otherValue));

                        default:throw new Exception($"Conformity.Confoorms.Operator '{confoorms}' Primitive {property} not supported");
                    }
                            
                // Less calls IsLess. From here on the rules order the two values, so which
                // operand is objectValue decides the result: with objectValue 3 and otherValue 7,
                // IsLess receives 3 and then 7.
                case OperatorKind.Less:
                    switch(property)
                    {
                        case Primitive.Char:return OperatorComparisons.IsLess(Convert.ToChar(objectValue), Convert.ToChar(otherValue));
                        case Primitive.SByte:return OperatorComparisons.IsLess(Convert.ToSByte(objectValue), Convert.ToSByte(otherValue));
                        case Primitive.Byte:return OperatorComparisons.IsLess(Convert.ToByte(objectValue), Convert.ToByte(otherValue));
                        case Primitive.Short:return OperatorComparisons.IsLess(Convert.ToInt16(objectValue), Convert.ToInt16(otherValue));
                        case Primitive.UShort:return OperatorComparisons.IsLess(Convert.ToUInt16(objectValue), Convert.ToUInt16(otherValue));
                        case Primitive.Int:return OperatorComparisons.IsLess(Convert.ToInt32(objectValue), Convert.ToInt32(otherValue));
                        case Primitive.UInt:return OperatorComparisons.IsLess(Convert.ToUInt32(objectValue), Convert.ToUInt32(otherValue));
                        case Primitive.Long:return OperatorComparisons.IsLess(Convert.ToInt64(objectValue), Convert.ToInt64(otherValue));
                        case Primitive.ULong:return OperatorComparisons.IsLess(Convert.ToUInt64(objectValue), Convert.ToUInt64(otherValue));
                        case Primitive.Float:return OperatorComparisons.IsLess(Convert.ToSingle(objectValue), Convert.ToSingle(otherValue));
                        case Primitive.Double:return OperatorComparisons.IsLess(Convert.ToDouble(objectValue), Convert.ToDouble(otherValue));
                        case Primitive.Decimal:return OperatorComparisons.IsLess(Convert.ToDecimal(objectValue), Convert.ToDecimal(otherValue));
                        case Primitive.String:return OperatorComparisons.IsLess(Convert.ToString(objectValue), Convert.ToString(otherValue));
                        case Primitive.DateTime:return OperatorComparisons.IsLess(Convert.ToDateTime(objectValue), Convert.ToDateTime(otherValue));

                        default:throw new Exception($"Conformity.Confoorms.Operator '{confoorms}' Primitive {property} not supported");
                    }
                    
                // LessOrEqual calls IsLessOrEqual with the same argument order and the same
                // conversions.
                case OperatorKind.LessOrEqual:
                    switch(property)
                    {
                        case Primitive.Char:return OperatorComparisons.IsLessOrEqual(Convert.ToChar(objectValue), Convert.ToChar(otherValue));
                        case Primitive.SByte:return OperatorComparisons.IsLessOrEqual(Convert.ToSByte(objectValue), Convert.ToSByte(otherValue));
                        case Primitive.Byte:return OperatorComparisons.IsLessOrEqual(Convert.ToByte(objectValue), Convert.ToByte(otherValue));
                        case Primitive.Short:return OperatorComparisons.IsLessOrEqual(Convert.ToInt16(objectValue), Convert.ToInt16(otherValue));
                        case Primitive.UShort:return OperatorComparisons.IsLessOrEqual(Convert.ToUInt16(objectValue), Convert.ToUInt16(otherValue));
                        case Primitive.Int:return OperatorComparisons.IsLessOrEqual(Convert.ToInt32(objectValue), Convert.ToInt32(otherValue));
                        case Primitive.UInt:return OperatorComparisons.IsLessOrEqual(Convert.ToUInt32(objectValue), Convert.ToUInt32(otherValue));
                        case Primitive.Long:return OperatorComparisons.IsLessOrEqual(Convert.ToInt64(objectValue), Convert.ToInt64(otherValue));
                        case Primitive.ULong:return OperatorComparisons.IsLessOrEqual(Convert.ToUInt64(objectValue), Convert.ToUInt64(otherValue));
                        case Primitive.Float:return OperatorComparisons.IsLessOrEqual(Convert.ToSingle(objectValue), Convert.ToSingle(otherValue));
                        case Primitive.Double:return OperatorComparisons.IsLessOrEqual(Convert.ToDouble(objectValue), Convert.ToDouble(otherValue));
                        case Primitive.Decimal:return OperatorComparisons.IsLessOrEqual(Convert.ToDecimal(objectValue), Convert.ToDecimal(otherValue));
                        // How text is ordered is decided inside IsLessOrEqual, not here. Under
                        // Primitive.String, "10" and "9" are compared as text rather than as the
                        // numbers they spell; only a numeric Primitive makes them compare as 10
                        // and 9.
                        case Primitive.String:return OperatorComparisons.IsLessOrEqual(Convert.ToString(objectValue), Convert.ToString(otherValue));
                        case Primitive.DateTime:return OperatorComparisons.IsLessOrEqual(Convert.ToDateTime(objectValue), Convert.ToDateTime(otherValue));

                        default:throw new Exception($"Conformity.Confoorms.Operator '{confoorms}' Primitive {property} not supported");
                    }
                    
                // Greater calls IsGreater, again with objectValue as the first argument.
                case OperatorKind.Greater:
                    switch(property)
                    {
                        case Primitive.Char:return OperatorComparisons.IsGreater(Convert.ToChar(objectValue), Convert.ToChar(otherValue));
                        case Primitive.SByte:return OperatorComparisons.IsGreater(Convert.ToSByte(objectValue), Convert.ToSByte(otherValue));
                        case Primitive.Byte:return OperatorComparisons.IsGreater(Convert.ToByte(objectValue), Convert.ToByte(otherValue));
                        case Primitive.Short:return OperatorComparisons.IsGreater(Convert.ToInt16(objectValue), Convert.ToInt16(otherValue));
                        case Primitive.UShort:return OperatorComparisons.IsGreater(Convert.ToUInt16(objectValue), Convert.ToUInt16(otherValue));
                        case Primitive.Int:return OperatorComparisons.IsGreater(Convert.ToInt32(objectValue), Convert.ToInt32(otherValue));
                        case Primitive.UInt:return OperatorComparisons.IsGreater(Convert.ToUInt32(objectValue), Convert.ToUInt32(otherValue));
                        case Primitive.Long:return OperatorComparisons.IsGreater(Convert.ToInt64(objectValue), Convert.ToInt64(otherValue));
                        case Primitive.ULong:return OperatorComparisons.IsGreater(Convert.ToUInt64(objectValue), Convert.ToUInt64(otherValue));
                        case Primitive.Float:return OperatorComparisons.IsGreater(Convert.ToSingle(objectValue), Convert.ToSingle(otherValue));
                        case Primitive.Double:return OperatorComparisons.IsGreater(Convert.ToDouble(objectValue), Convert.ToDouble(otherValue));
                        case Primitive.Decimal:return OperatorComparisons.IsGreater(Convert.ToDecimal(objectValue), Convert.ToDecimal(otherValue));
                        case Primitive.String:return OperatorComparisons.IsGreater(Convert.ToString(objectValue), Convert.ToString(otherValue));
                        case Primitive.DateTime:return OperatorComparisons.IsGreater(Convert.ToDateTime(objectValue), Convert.ToDateTime(otherValue));

                        default:throw new Exception($"Conformity.Confoorms.Operator '{confoorms}' Primitive {property} not supported");
                    }
                    
                // GreaterOrEqual calls IsGreaterOrEqual with the same fourteen conversions.
                case OperatorKind.GreaterOrEqual:
                    switch(property)
                    {
                        case Primitive.Char:return OperatorComparisons.IsGreaterOrEqual(Convert.ToChar(objectValue), Convert.ToChar(otherValue));
                        case Primitive.SByte:return OperatorComparisons.IsGreaterOrEqual(Convert.ToSByte(objectValue), Convert.ToSByte(otherValue));
                        case Primitive.Byte:return OperatorComparisons.IsGreaterOrEqual(Convert.ToByte(objectValue), Convert.ToByte(otherValue));
                        case Primitive.Short:return OperatorComparisons.IsGreaterOrEqual(Convert.ToInt16(objectValue), Convert.ToInt16(otherValue));
                        case Primitive.UShort:return OperatorComparisons.IsGreaterOrEqual(Convert.ToUInt16(objectValue), Convert.ToUInt16(otherValue));
                        case Primitive.Int:return OperatorComparisons.IsGreaterOrEqual(Convert.ToInt32(objectValue), Convert.ToInt32(otherValue));
                        case Primitive.UInt:return OperatorComparisons.IsGreaterOrEqual(Convert.ToUInt32(objectValue), Convert.ToUInt32(otherValue));
                        case Primitive.Long:return OperatorComparisons.IsGreaterOrEqual(Convert.ToInt64(objectValue), Convert.ToInt64(otherValue));
                        case Primitive.ULong:return OperatorComparisons.IsGreaterOrEqual(Convert.ToUInt64(objectValue), Convert.ToUInt64(otherValue));
                        case Primitive.Float:return OperatorComparisons.IsGreaterOrEqual(Convert.ToSingle(objectValue), Convert.ToSingle(otherValue));
                        case Primitive.Double:return OperatorComparisons.IsGreaterOrEqual(Convert.ToDouble(objectValue), Convert.ToDouble(otherValue));
                        case Primitive.Decimal:return OperatorComparisons.IsGreaterOrEqual(Convert.ToDecimal(objectValue), Convert.ToDecimal(otherValue));
                        case Primitive.String:return OperatorComparisons.IsGreaterOrEqual(Convert.ToString(objectValue), Convert.ToString(otherValue));
                        case Primitive.DateTime:return OperatorComparisons.IsGreaterOrEqual(Convert.ToDateTime(objectValue), Convert.ToDateTime(otherValue));

                        default:throw new Exception($"Conformity.Confoorms.Operator '{confoorms}' Primitive {property} not supported");
                    }

                // NotGreater calls IsNotGreater, which is a separate method from IsLessOrEqual.
                // Whether the two ever disagree, as they could for a NaN operand under Float or
                // Double, is decided in OperatorComparisons rather than by this dispatch.
                case OperatorKind.NotGreater:
                    switch(property)
                    {
                        case Primitive.Char:return OperatorComparisons.IsNotGreater(Convert.ToChar(objectValue), Convert.ToChar(otherValue));
                        case Primitive.SByte:return OperatorComparisons.IsNotGreater(Convert.ToSByte(objectValue), Convert.ToSByte(otherValue));
                        case Primitive.Byte:return OperatorComparisons.IsNotGreater(Convert.ToByte(objectValue), Convert.ToByte(otherValue));
                        case Primitive.Short:return OperatorComparisons.IsNotGreater(Convert.ToInt16(objectValue), Convert.ToInt16(otherValue));
                        case Primitive.UShort:return OperatorComparisons.IsNotGreater(Convert.ToUInt16(objectValue), Convert.ToUInt16(otherValue));
                        case Primitive.Int:return OperatorComparisons.IsNotGreater(Convert.ToInt32(objectValue), Convert.ToInt32(otherValue));
                        case Primitive.UInt:return OperatorComparisons.IsNotGreater(Convert.ToUInt32(objectValue), Convert.ToUInt32(otherValue));
                        case Primitive.Long:return OperatorComparisons.IsNotGreater(Convert.ToInt64(objectValue), Convert.ToInt64(otherValue));
                        // Convert.ToUInt64 throws OverflowException on a negative input, so -1
                        // under ULong fails rather than wrapping to the largest unsigned value.
                        case Primitive.ULong:return OperatorComparisons.IsNotGreater(Convert.ToUInt64(objectValue), Convert.ToUInt64(otherValue));
                        case Primitive.Float:return OperatorComparisons.IsNotGreater(Convert.ToSingle(objectValue), Convert.ToSingle(otherValue));
                        case Primitive.Double:return OperatorComparisons.IsNotGreater(Convert.ToDouble(objectValue), Convert.ToDouble(otherValue));
                        case Primitive.Decimal:return OperatorComparisons.IsNotGreater(Convert.ToDecimal(objectValue), Convert.ToDecimal(otherValue));
                        case Primitive.String:return OperatorComparisons.IsNotGreater(Convert.ToString(objectValue), Convert.ToString(otherValue));
                        case Primitive.DateTime:return OperatorComparisons.IsNotGreater(Convert.ToDateTime(objectValue), Convert.ToDateTime(otherValue));

                        default:throw new Exception($"Conformity.Confoorms.Operator '{confoorms}' Primitive {property} not supported");
                    }

                // NotLess calls IsNotLess. It is kept as its own entry next to GreaterOrEqual in the same
                // way that NotGreater sits beside LessOrEqual.
                case OperatorKind.NotLess:
                    switch(property)
                    {
                        case Primitive.Char:return OperatorComparisons.IsNotLess(Convert.ToChar(objectValue), Convert.ToChar(otherValue));
                        case Primitive.SByte:return OperatorComparisons.IsNotLess(Convert.ToSByte(objectValue), Convert.ToSByte(otherValue));
                        case Primitive.Byte:return OperatorComparisons.IsNotLess(Convert.ToByte(objectValue), Convert.ToByte(otherValue));
                        case Primitive.Short:return OperatorComparisons.IsNotLess(Convert.ToInt16(objectValue), Convert.ToInt16(otherValue));
                        case Primitive.UShort:return OperatorComparisons.IsNotLess(Convert.ToUInt16(objectValue), Convert.ToUInt16(otherValue));
                        case Primitive.Int:return OperatorComparisons.IsNotLess(Convert.ToInt32(objectValue), Convert.ToInt32(otherValue));
                        case Primitive.UInt:return OperatorComparisons.IsNotLess(Convert.ToUInt32(objectValue), Convert.ToUInt32(otherValue));
                        case Primitive.Long:return OperatorComparisons.IsNotLess(Convert.ToInt64(objectValue), Convert.ToInt64(otherValue));
                        case Primitive.ULong:return OperatorComparisons.IsNotLess(Convert.ToUInt64(objectValue), Convert.ToUInt64(otherValue));
                        case Primitive.Float:return OperatorComparisons.IsNotLess(Convert.ToSingle(objectValue), Convert.ToSingle(otherValue));
                        case Primitive.Double:return OperatorComparisons.IsNotLess(Convert.ToDouble(objectValue), Convert.ToDouble(otherValue));
                        case Primitive.Decimal:return OperatorComparisons.IsNotLess(Convert.ToDecimal(objectValue), Convert.ToDecimal(otherValue));
                        // Under the ordering rules, both operands are turned into text with the
                        // same culture-dependent formatting before IsNotLess sees them. Numbers
                        // written with different separators or digit counts are therefore ordered
                        // by their characters, not by their numeric size.
                        case Primitive.String:return OperatorComparisons.IsNotLess(Convert.ToString(objectValue), Convert.ToString(otherValue));
                        case Primitive.DateTime:return OperatorComparisons.IsNotLess(Convert.ToDateTime(objectValue), Convert.ToDateTime(otherValue));

                        default:throw new Exception($"Conformity.Confoorms.Operator '{confoorms}' Primitive {property} not supported");
                    }
                            
                // Any OperatorKind value other than the eight codes above ends up here. This
                // includes an integer cast to OperatorKind that matches no named member.
                default:
                    // The message names only the operator, because property is never examined on
                    // this path.
                    throw new Exception($"Conformity.Confoorms.Operator '{confoorms}' not supported");
            }
        }
    }
}
