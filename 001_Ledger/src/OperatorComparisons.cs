/*
 * Gives one set of comparison checks for each of char, the integer widths, float, double, decimal,
 * string and DateTime, overloaded so the argument's static type selects the set. Plain greater and
 * less tests mostly return the language operator directly. The inclusive, not-equal, not-less and
 * not-greater checks turn a strict test into 0 or 1 and compare it with an int read from embedded
 * data at an offset unique to that method. Floating-point equality uses an embedded tolerance, and
 * strings use an embedded StringComparison mode. Decimal checks, string equality and DateTime
 * equality are handed to separate evaluator types.
 */
using System;
namespace Ledger
{
    static class OperatorComparisons
    {
        /// <summary>
        /// Char checks order by UTF-16 code unit value, not by culture. For example, 'Z' (0x5A)
        /// against 'a' (0x61) gives a negative CompareTo, so 'Z' counts as less even though it is
        /// uppercase. The sign is checked against an embedded threshold rather than a literal.
        /// </summary>
        public static bool AreEqual(char a, char b)
        {
            return a == b;
        }

        public static bool IsGreater(char a, char b)
        {
            return a.CompareTo(b) > EmbeddedData.ReadInt32(4072);
        }

        public static bool IsLess(char a, char b)
        {
            return a.CompareTo(b) < EmbeddedData.ReadInt32(4076);
        }

        /// <summary>
        /// The inclusive and not-less/not-greater forms never use &gt;= or &lt;=. They take the
        /// opposite strict test as 0 or 1, and the answer is whether that number equals the stored
        /// value.
        /// </summary>
        public static bool IsGreaterOrEqual(char a, char b)
        {
            return (a.CompareTo(b) < EmbeddedData.ReadInt32(4080) ? 1 : 0) == EmbeddedData.ReadInt32(4084);
        }

        public static bool IsLessOrEqual(char a, char b)
        {
            return (a.CompareTo(b) > EmbeddedData.ReadInt32(4088) ? 1 : 0) == EmbeddedData.ReadInt32(4092);
        }

        /// <summary>
        /// AreNotEqual has the same shape on the == result, so its answer depends on the embedded
        /// value at its own offset rather than on the != operator.
        /// </summary>
        public static bool AreNotEqual(char a, char b)
        {
            return ((a == b) ? 1 : 0) == EmbeddedData.ReadInt32(4096);
        }

        public static bool IsNotLess(char a, char b)
        {
            return (a.CompareTo(b) < EmbeddedData.ReadInt32(4100) ? 1 : 0) == EmbeddedData.ReadInt32(4104);
        }

        public static bool IsNotGreater(char a, char b)
        {
            return (a.CompareTo(b) > EmbeddedData.ReadInt32(4108) ? 1 : 0) == EmbeddedData.ReadInt32(4112);
        }

        public static bool AreEqual(byte a, byte b)
        {
            return a == b;
        }

        /// <summary>
        /// Byte, sbyte, short and ushort operands are promoted to int before the operator runs, so
        /// the comparison itself cannot overflow.
        /// </summary>
        public static bool IsGreater(byte a, byte b)
        {
            return a > b;
        }

        public static bool IsLess(byte a, byte b)
        {
            return a < b;
        }

        public static bool IsGreaterOrEqual(byte a, byte b)
        {
            return (a < b ? 1 : 0) == EmbeddedData.ReadInt32(4116);
        }

        public static bool IsLessOrEqual(byte a, byte b)
        {
            return (a > b ? 1 : 0) == EmbeddedData.ReadInt32(4120);
        }

        public static bool AreNotEqual(byte a, byte b)
        {
            return ((a == b) ? 1 : 0) == EmbeddedData.ReadInt32(4124);
        }

        public static bool IsNotLess(byte a, byte b)
        {
            return (a < b ? 1 : 0) == EmbeddedData.ReadInt32(4128);
        }

        public static bool IsNotGreater(byte a, byte b)
        {
            return (a > b ? 1 : 0) == EmbeddedData.ReadInt32(4132);
        }

        /// <summary>
        /// Sbyte spans -128 to 127, so (sbyte)-1 is less than (sbyte)1 here. The same bit patterns
        /// read as bytes are 255 and 1, where 255 is greater.
        /// </summary>
        public static bool AreEqual(sbyte a, sbyte b)
        {
            return a == b;
        }

        public static bool IsGreater(sbyte a, sbyte b)
        {
            return a > b;
        }

        public static bool IsLess(sbyte a, sbyte b)
        {
            return a < b;
        }

        public static bool IsGreaterOrEqual(sbyte a, sbyte b)
        {
            return (a < b ? 1 : 0) == EmbeddedData.ReadInt32(4136);
        }

        public static bool IsLessOrEqual(sbyte a, sbyte b)
        {
            return (a > b ? 1 : 0) == EmbeddedData.ReadInt32(4140);
        }

        public static bool AreNotEqual(sbyte a, sbyte b)
        {
            return ((a == b) ? 1 : 0) == EmbeddedData.ReadInt32(4144);
        }

        public static bool IsNotLess(sbyte a, sbyte b)
        {
            return (a < b ? 1 : 0) == EmbeddedData.ReadInt32(4148);
        }

        public static bool IsNotGreater(sbyte a, sbyte b)
        {
            return (a > b ? 1 : 0) == EmbeddedData.ReadInt32(4152);
        }

        public static bool AreEqual(short a, short b)
        {
            return a == b;
        }

        public static bool IsGreater(short a, short b)
        {
            return a > b;
        }

        public static bool IsLess(short a, short b)
        {
            return a < b;
        }

        public static bool IsGreaterOrEqual(short a, short b)
        {
            return (a < b ? 1 : 0) == EmbeddedData.ReadInt32(4156);
        }

        public static bool IsLessOrEqual(short a, short b)
        {
            return (a > b ? 1 : 0) == EmbeddedData.ReadInt32(4160);
        }

        public static bool AreNotEqual(short a, short b)
        {
            return ((a == b) ? 1 : 0) == EmbeddedData.ReadInt32(4164);
        }

        public static bool IsNotLess(short a, short b)
        {
            return (a < b ? 1 : 0) == EmbeddedData.ReadInt32(4168);
        }

        public static bool IsNotGreater(short a, short b)
        {
            return (a > b ? 1 : 0) == EmbeddedData.ReadInt32(4172);
        }

        public static bool AreEqual(ushort a, ushort b)
        {
            return a == b;
        }

        public static bool IsGreater(ushort a, ushort b)
        {
            return a > b;
        }

        public static bool IsLess(ushort a, ushort b)
        {
            return a < b;
        }

        public static bool IsGreaterOrEqual(ushort a, ushort b)
        {
            return (a < b ? 1 : 0) == EmbeddedData.ReadInt32(4176);
        }

        public static bool IsLessOrEqual(ushort a, ushort b)
        {
            return (a > b ? 1 : 0) == EmbeddedData.ReadInt32(4180);
        }

        public static bool AreNotEqual(ushort a, ushort b)
        {
            return ((a == b) ? 1 : 0) == EmbeddedData.ReadInt32(4184);
        }

        public static bool IsNotLess(ushort a, ushort b)
        {
            return (a < b ? 1 : 0) == EmbeddedData.ReadInt32(4188);
        }

        public static bool IsNotGreater(ushort a, ushort b)
        {
            return (a > b ? 1 : 0) == EmbeddedData.ReadInt32(4192);
        }

        public static bool AreEqual(int a, int b)
        {
            return a == b;
        }

        public static bool IsGreater(int a, int b)
        {
            return a > b;
        }

        public static bool IsLess(int a, int b)
        {
            return a < b;
        }

        public static bool IsGreaterOrEqual(int a, int b)
        {
            return (a < b ? 1 : 0) == EmbeddedData.ReadInt32(4196);
        }

        public static bool IsLessOrEqual(int a, int b)
        {
            return (a > b ? 1 : 0) == EmbeddedData.ReadInt32(4200);
        }

        public static bool AreNotEqual(int a, int b)
        {
            return ((a == b) ? 1 : 0) == EmbeddedData.ReadInt32(4204);
        }

        public static bool IsNotLess(int a, int b)
        {
            return (a < b ? 1 : 0) == EmbeddedData.ReadInt32(4208);
        }

        public static bool IsNotGreater(int a, int b)
        {
            return (a > b ? 1 : 0) == EmbeddedData.ReadInt32(4212);
        }

        /// <summary>
        /// Uint compares as unsigned, so 3000000000u is greater than 1u. Casting that value to int
        /// first would select the int overload with -1294967296, which flips the answer.
        /// </summary>
        public static bool AreEqual(uint a, uint b)
        {
            return a == b;
        }

        public static bool IsGreater(uint a, uint b)
        {
            return a > b;
        }

        public static bool IsLess(uint a, uint b)
        {
            return a < b;
        }

        public static bool IsGreaterOrEqual(uint a, uint b)
        {
            return (a < b ? 1 : 0) == EmbeddedData.ReadInt32(4216);
        }

        public static bool IsLessOrEqual(uint a, uint b)
        {
            return (a > b ? 1 : 0) == EmbeddedData.ReadInt32(4220);
        }

        public static bool AreNotEqual(uint a, uint b)
        {
            return ((a == b) ? 1 : 0) == EmbeddedData.ReadInt32(4224);
        }

        public static bool IsNotLess(uint a, uint b)
        {
            return (a < b ? 1 : 0) == EmbeddedData.ReadInt32(4228);
        }

        public static bool IsNotGreater(uint a, uint b)
        {
            return (a > b ? 1 : 0) == EmbeddedData.ReadInt32(4232);
        }

        public static bool AreEqual(long a, long b)
        {
            return a == b;
        }

        public static bool IsGreater(long a, long b)
        {
            return a > b;
        }

        public static bool IsLess(long a, long b)
        {
            return a < b;
        }

        /// <summary>
        /// Long values are compared on all 64 bits, so 4294967296L is greater than 1L. Truncating
        /// to int before the call would turn it into 0, which is less than 1.
        /// </summary>
        public static bool IsGreaterOrEqual(long a, long b)
        {
            return (a < b ? 1 : 0) == EmbeddedData.ReadInt32(4236);
        }

        public static bool IsLessOrEqual(long a, long b)
        {
            return (a > b ? 1 : 0) == EmbeddedData.ReadInt32(4240);
        }

        public static bool AreNotEqual(long a, long b)
        {
            return ((a == b) ? 1 : 0) == EmbeddedData.ReadInt32(4244);
        }

        public static bool IsNotLess(long a, long b)
        {
            return (a < b ? 1 : 0) == EmbeddedData.ReadInt32(4248);
        }

        public static bool IsNotGreater(long a, long b)
        {
            return (a > b ? 1 : 0) == EmbeddedData.ReadInt32(4252);
        }

        public static bool AreEqual(ulong a, ulong b)
        {
            return a == b;
        }

        public static bool IsGreater(ulong a, ulong b)
        {
            return a > b;
        }

        public static bool IsLess(ulong a, ulong b)
        {
            return a < b;
        }

        public static bool IsGreaterOrEqual(ulong a, ulong b)
        {
            return (a < b ? 1 : 0) == EmbeddedData.ReadInt32(4256);
        }

        public static bool IsLessOrEqual(ulong a, ulong b)
        {
            return (a > b ? 1 : 0) == EmbeddedData.ReadInt32(4260);
        }

        public static bool AreNotEqual(ulong a, ulong b)
        {
            return ((a == b) ? 1 : 0) == EmbeddedData.ReadInt32(4264);
        }

        public static bool IsNotLess(ulong a, ulong b)
        {
            return (a < b ? 1 : 0) == EmbeddedData.ReadInt32(4268);
        }

        public static bool IsNotGreater(ulong a, ulong b)
        {
            return (a > b ? 1 : 0) == EmbeddedData.ReadInt32(4272);
        }

        /// <summary>
        /// Equality here is a tolerance test: the absolute difference must be strictly below an
        /// embedded float. Two values closer than that count as equal even if their bits differ, so
        /// the relation is not transitive. A NaN operand makes the difference NaN and the result
        /// false. Two equal infinities also give false, because infinity minus infinity is NaN.
        /// </summary>
        public static bool AreEqual(float a, float b)
        {
            return Math.Abs(a - b) < EmbeddedData.ReadSingle(4276);
        }

        public static bool IsGreater(float a, float b)
        {
            return a > b;
        }

        public static bool IsLess(float a, float b)
        {
            return a < b;
        }

        /// <summary>
        /// The inner test is !(a &gt;= b) rather than a &lt; b. With a NaN operand it yields 1
        /// here, while IsNotLess tests a &lt; b, which yields 0, so the two checks can disagree
        /// whenever NaN is involved.
        /// </summary>
        public static bool IsGreaterOrEqual(float a, float b)
        {
            return (!(a >= b) ? 1 : 0) == EmbeddedData.ReadInt32(4280);
        }

        public static bool IsLessOrEqual(float a, float b)
        {
            return (!(a <= b) ? 1 : 0) == EmbeddedData.ReadInt32(4284);
        }

        /// <summary>
        /// A strict greater-than against a tolerance read from its own offset is used, so the
        /// result is not the negation of AreEqual. A NaN difference makes both AreEqual and
        /// AreNotEqual return false.
        /// </summary>
        public static bool AreNotEqual(float a, float b)
        {
            return Math.Abs(a - b) > EmbeddedData.ReadSingle(4288);
        }

        public static bool IsNotLess(float a, float b)
        {
            return (a < b ? 1 : 0) == EmbeddedData.ReadInt32(4292);
        }

        public static bool IsNotGreater(float a, float b)
        {
            return (a > b ? 1 : 0) == EmbeddedData.ReadInt32(4296);
        }

        /// <summary>
        /// The double checks mirror the float ones, with tolerances read through ReadDouble. The
        /// offset after each ReadDouble steps by eight rather than four, and the same NaN and
        /// infinity cases apply.
        /// </summary>
        public static bool AreEqual(double a, double b)
        {
            return Math.Abs(a - b) < EmbeddedData.ReadDouble(4300);
        }

        public static bool IsGreater(double a, double b)
        {
            return a > b;
        }

        public static bool IsLess(double a, double b)
        {
            return a < b;
        }

        public static bool IsGreaterOrEqual(double a, double b)
        {
            return (!(a >= b) ? 1 : 0) == EmbeddedData.ReadInt32(4308);
        }

        public static bool IsLessOrEqual(double a, double b)
        {
            return (!(a <= b) ? 1 : 0) == EmbeddedData.ReadInt32(4312);
        }

        public static bool AreNotEqual(double a, double b)
        {
            return Math.Abs(a - b) > EmbeddedData.ReadDouble(4316);
        }

        public static bool IsNotLess(double a, double b)
        {
            return (a < b ? 1 : 0) == EmbeddedData.ReadInt32(4324);
        }

        public static bool IsNotGreater(double a, double b)
        {
            return (a > b ? 1 : 0) == EmbeddedData.ReadInt32(4328);
        }

        public static bool AreEqual(decimal a, decimal b)
        {
            return DecimalEquality.Evaluate(a, b);
        }

        public static bool IsGreater(decimal a, decimal b)
        {
            return DecimalGreaterThan.Evaluate(a, b);
        }

        public static bool IsLess(decimal a, decimal b)
        {
            return DecimalLessThan.Evaluate(a, b);
        }

        public static bool IsGreaterOrEqual(decimal a, decimal b)
        {
            return DecimalGreaterOrEqual.Evaluate(a, b);
        }

        public static bool IsLessOrEqual(decimal a, decimal b)
        {
            return DecimalLessOrEqual.Evaluate(a, b);
        }

        public static bool AreNotEqual(decimal a, decimal b)
        {
            return DecimalNotEqual.Evaluate(a, b);
        }

        /// <summary>
        /// IsNotLess and IsNotGreater reuse DecimalLessThan and DecimalGreaterThan, checking their
        /// 0 or 1 against an embedded value. They do not call DecimalGreaterOrEqual or
        /// DecimalLessOrEqual, so these forms never pass through those evaluators.
        /// </summary>
        public static bool IsNotLess(decimal a, decimal b)
        {
            return (DecimalLessThan.Evaluate(a, b) ? 1 : 0) == EmbeddedData.ReadInt32(4332);
        }

        public static bool IsNotGreater(decimal a, decimal b)
        {
            return (DecimalGreaterThan.Evaluate(a, b) ? 1 : 0) == EmbeddedData.ReadInt32(4336);
        }

        public static bool AreEqual(string a, string b)
        {
            return StringEquality.Evaluate(a, b);
        }

        /// <summary>
        /// Every string ordering check casts an int from its own offset to StringComparison. The
        /// embedded data therefore sets ordinal or culture matching and case handling separately
        /// for each method, and two checks can use different modes. string.Compare accepts null:
        /// null sorts before any string, and two nulls compare equal.
        /// </summary>
        public static bool IsGreater(string a, string b)
        {
            return string.Compare(a, b, (StringComparison)EmbeddedData.ReadInt32(4340)) > EmbeddedData.ReadInt32(4344);
        }

        public static bool IsLess(string a, string b)
        {
            return string.Compare(a, b, (StringComparison)EmbeddedData.ReadInt32(4348)) < EmbeddedData.ReadInt32(4352);
        }

        public static bool IsGreaterOrEqual(string a, string b)
        {
            return (string.Compare(a, b, (StringComparison)EmbeddedData.ReadInt32(4356)) < EmbeddedData.ReadInt32(4360) ? 1 : 0) == EmbeddedData.ReadInt32(4364);
        }

        public static bool IsLessOrEqual(string a, string b)
        {
            return (string.Compare(a, b, (StringComparison)EmbeddedData.ReadInt32(4368)) > EmbeddedData.ReadInt32(4372) ? 1 : 0) == EmbeddedData.ReadInt32(4376);
        }

        public static bool AreNotEqual(string a, string b)
        {
            return StringEqualityChecker.Evaluate(a, b);
        }

        public static bool IsNotLess(string a, string b)
        {
            return (string.Compare(a, b, (StringComparison)EmbeddedData.ReadInt32(4380)) < EmbeddedData.ReadInt32(4384) ? 1 : 0) == EmbeddedData.ReadInt32(4388);
        }

        public static bool IsNotGreater(string a, string b)
        {
            return (string.Compare(a, b, (StringComparison)EmbeddedData.ReadInt32(4392)) > EmbeddedData.ReadInt32(4396) ? 1 : 0) == EmbeddedData.ReadInt32(4400);
        }

        /// <summary>
        /// DateTime ordering uses CompareTo, which looks only at Ticks and ignores Kind. A UTC
        /// value and a local value with the same clock reading are therefore ranked as equal, even
        /// though they denote different instants.
        /// </summary>
        public static bool AreEqual(DateTime a, DateTime b)
        {
            return DateTimeEquality.Evaluate(a, b);
        }

        public static bool IsGreater(DateTime a, DateTime b)
        {
            return a.CompareTo(b) > EmbeddedData.ReadInt32(4404);
        }

        public static bool IsLess(DateTime a, DateTime b)
        {
            return a.CompareTo(b) < EmbeddedData.ReadInt32(4408);
        }

        /// <summary>
        /// The inclusive and not-less/not-greater DateTime forms share one test shape but each
        /// reads two separate offsets. Changing the constants for one method leaves the others as
        /// they were.
        /// </summary>
        public static bool IsGreaterOrEqual(DateTime a, DateTime b)
        {
            return (a.CompareTo(b) < EmbeddedData.ReadInt32(4412) ? 1 : 0) == EmbeddedData.ReadInt32(4416);
        }

        public static bool IsLessOrEqual(DateTime a, DateTime b)
        {
            return (a.CompareTo(b) > EmbeddedData.ReadInt32(4420) ? 1 : 0) == EmbeddedData.ReadInt32(4424);
        }

        public static bool AreNotEqual(DateTime a, DateTime b)
        {
            return DateTimeNotEqual.Evaluate(a, b);
        }

        public static bool IsNotLess(DateTime a, DateTime b)
        {
            return (a.CompareTo(b) < EmbeddedData.ReadInt32(4428) ? 1 : 0) == EmbeddedData.ReadInt32(4432);
        }

        /// <summary>
        /// IsNotGreater tests whether the greater-than outcome, as 0 or 1, matches the value at its
        /// offset. It orders values the same way as IsLessOrEqual and differs only in which
        /// embedded numbers it reads.
        /// </summary>
        public static bool IsNotGreater(DateTime a, DateTime b)
        {
            return (a.CompareTo(b) > EmbeddedData.ReadInt32(4436) ? 1 : 0) == EmbeddedData.ReadInt32(4440);
        }
    }
}
