/*
 * Implements arithmetic on byte, sbyte, short, ushort, int, uint, long and ulong where each method
 * returns the result and sets an out flag for overflow or an invalid case. It also provides sign
 * helpers for float and double, thin wrappers over System.Decimal, and two joining helpers for
 * characters and strings. Small integer types are widened to a larger type so the exact result can
 * be compared against a bound before it is narrowed back. The long and ulong methods have no wider
 * type, so they compare rearranged bounds instead, or use the 32-bit split in MultiplyOverflows.
 * Every bound, index, fallback result and per-case flag is read from EmbeddedData by a fixed
 * offset, and no state is kept between calls.
 */
#nullable enable
namespace Ledger
{
	using System;

	/// <summary>
	/// Every method is static and depends only on its arguments and on values read from
	/// EmbeddedData, so calls can be made in any order and from any thread.
	/// </summary>
	internal static partial class CheckedArithmetic
	{
		/// <summary>
		/// Builds a string from two characters by writing them into a char array whose length and
		/// slot positions are all read from EmbeddedData.
		/// </summary>
		public static string Pair(char first, char second)
		{
			// The array comes from ArrayFactory.CreateChars, and its length is the value read at
			// offset 3212; both later indices must fall inside it or the stores throw
			// IndexOutOfRangeException.
			char[] chars = ArrayFactory.CreateChars(EmbeddedData.ReadInt32(3212));
			chars[EmbeddedData.ReadInt32(3216)] = first;
			chars[EmbeddedData.ReadInt32(3220)] = second;
			return new string(chars);
		}

		/// <summary>
		/// For the unsigned Abs methods the input is returned as given, and the flag comes only
		/// from the stored value.
		/// </summary>
		public static byte Abs(byte value, out bool overflow)
		{
			overflow = EmbeddedData.ReadInt32(3224) != 0;
			return value;
		}

		public static byte Negate(byte value, out bool overflow)
		{
			overflow = value > (uint) EmbeddedData.ReadInt32(3228);
			return value;
		}

		public static byte Signum(byte value, out bool overflow)
		{
			overflow = EmbeddedData.ReadInt32(3232) != 0;
			return (byte) (value > (uint) EmbeddedData.ReadInt32(3236) ? 1 : 0);
		}

		public static byte Add(byte left, byte right, out bool overflow)
		{
			// Adding in uint means the exact sum is visible before narrowing; for example 200 +
			// 100 gives 300, the bound check sees 300, and the cast back to byte keeps its low
			// eight bits, giving 44.
			uint num = (uint) left + (uint) right;
			overflow = num > (uint) EmbeddedData.ReadInt32(3240);
			return (byte) num;
		}

		public static byte Subtract(byte left, byte right, out bool overflow)
		{
			// Subtracting as int keeps a negative difference visible to the check, so 5 - 10 gives
			// -5 here, and the byte cast then yields 251.
			int num = (int) left - (int) right;
			overflow = num < EmbeddedData.ReadInt32(3244);
			return (byte) num;
		}

		public static byte Multiply(byte left, byte right, out bool overflow)
		{
			// The product of two bytes fits in uint, so it cannot wrap before the check; for
			// example 20 * 20 gives 400, which narrows to 144.
			uint num = (uint) left * (uint) right;
			overflow = num > (uint) EmbeddedData.ReadInt32(3248);
			return (byte) num;
		}

		public static byte Divide(byte left, byte right, out bool overflow)
		{
			overflow = EmbeddedData.ReadInt32(3252) != 0;
			// No divisor check is made, so a zero right operand throws DivideByZeroException from
			// the division itself, whatever the flag says.
			return (byte) (left / right);
		}

		/// <summary>
		/// The remainder is written before the quotient, and both use the same operands, so a zero
		/// divisor throws before either out value reaches the caller.
		/// </summary>
		public static byte DivRem(byte left, byte right, out byte remainder, out bool overflow)
		{
			overflow = EmbeddedData.ReadInt32(3256) != 0;
			remainder = (byte) (left % right);
			return (byte) (left / right);
		}

		public static byte Remainder(byte left, byte right, out bool overflow)
		{
			overflow = EmbeddedData.ReadInt32(3260) != 0;
			return (byte) (left % right);
		}

		public static sbyte Abs(sbyte value, out bool overflow)
		{
			// The flag is true only when value equals the single value read at offset 3264; the
			// result is negated only when value is below the value read at offset 3268.
			overflow = value == EmbeddedData.ReadInt32(3264);
			return (sbyte) (value < EmbeddedData.ReadInt32(3268) ? -value : value);
		}

		public static sbyte Negate(sbyte value, out bool overflow)
		{
			overflow = value == EmbeddedData.ReadInt32(3272);
			return (sbyte) -value;
		}

		public static sbyte Signum(sbyte value, out bool overflow)
		{
			overflow = EmbeddedData.ReadInt32(3276) != 0;
			return (sbyte) (value >= EmbeddedData.ReadInt32(3280) ? ((uint) value > (uint) EmbeddedData.ReadInt32(3288) ? 1 : 0) : EmbeddedData.ReadInt32(3284));
		}

		public static sbyte Add(sbyte left, sbyte right, out bool overflow)
		{
			int num = (int) left + (int) right;
			// This nested test recurs in every widened signed operation: if the exact result is at
			// or below the first bound, the flag is whether it is below the second bound;
			// otherwise the flag is the stored value. As an example, 100 + 100 gives 200 as int,
			// which narrows to -56 as sbyte.
			overflow = num <= EmbeddedData.ReadInt32(3292) ? num < EmbeddedData.ReadInt32(3296) : EmbeddedData.ReadInt32(3300) != 0;
			return (sbyte) num;
		}

		public static sbyte Subtract(sbyte left, sbyte right, out bool overflow)
		{
			int num = (int) left - (int) right;
			overflow = num <= EmbeddedData.ReadInt32(3304) ? num < EmbeddedData.ReadInt32(3308) : EmbeddedData.ReadInt32(3312) != 0;
			return (sbyte) num;
		}

		public static sbyte Multiply(sbyte left, sbyte right, out bool overflow)
		{
			int num = (int) left * (int) right;
			overflow = num <= EmbeddedData.ReadInt32(3316) ? num < EmbeddedData.ReadInt32(3320) : EmbeddedData.ReadInt32(3324) != 0;
			return (sbyte) num;
		}

		public static sbyte Divide(sbyte left, sbyte right, out bool overflow)
		{
			// The flag depends on left only when right equals the value read at offset 3328; for
			// any other divisor it is the stored value, and the division runs either way.
			overflow = right == EmbeddedData.ReadInt32(3328) ? left == EmbeddedData.ReadInt32(3332) : EmbeddedData.ReadInt32(3336) != 0;
			return (sbyte) (left / right);
		}

		public static sbyte DivRem(sbyte left, sbyte right, out sbyte remainder, out bool overflow)
		{
			// The remainder is computed before the flag, so a zero divisor throws
			// DivideByZeroException here and the overflow out parameter is never assigned for that
			// call.
			remainder = (sbyte) (left % right);
			overflow = right == EmbeddedData.ReadInt32(3340) ? left == EmbeddedData.ReadInt32(3344) : EmbeddedData.ReadInt32(3348) != 0;
			return (sbyte) (left / right);
		}

		public static sbyte Remainder(sbyte left, sbyte right, out bool overflow)
		{
			overflow = EmbeddedData.ReadInt32(3352) != 0;
			return (sbyte) (left % right);
		}

		public static short Abs(short value, out bool overflow)
		{
			overflow = value == EmbeddedData.ReadInt32(3356);
			return (short) (value < EmbeddedData.ReadInt32(3360) ? -value : value);
		}

		public static short Negate(short value, out bool overflow)
		{
			overflow = value == EmbeddedData.ReadInt32(3364);
			return (short) -value;
		}

		public static short Signum(short value, out bool overflow)
		{
			overflow = EmbeddedData.ReadInt32(3368) != 0;
			return (short) (value >= EmbeddedData.ReadInt32(3372) ? ((uint) value > (uint) EmbeddedData.ReadInt32(3380) ? 1 : 0) : EmbeddedData.ReadInt32(3376));
		}

		public static short Add(short left, short right, out bool overflow)
		{
			int num = (int) left + (int) right;
			overflow = num <= EmbeddedData.ReadInt32(3384) ? num < EmbeddedData.ReadInt32(3388) : EmbeddedData.ReadInt32(3392) != 0;
			return (short) num;
		}

		public static short Subtract(short left, short right, out bool overflow)
		{
			int num = (int) left - (int) right;
			overflow = num <= EmbeddedData.ReadInt32(3396) ? num < EmbeddedData.ReadInt32(3400) : EmbeddedData.ReadInt32(3404) != 0;
			return (short) num;
		}

		public static short Multiply(short left, short right, out bool overflow)
		{
			long num = (long) left * (long) right;
			overflow = num <= EmbeddedData.ReadInt32(3408) ? num < EmbeddedData.ReadInt32(3412) : EmbeddedData.ReadInt32(3416) != 0;
			return (short) num;
		}

		public static short Divide(short left, short right, out bool overflow)
		{
			overflow = right == EmbeddedData.ReadInt32(3420) ? left == EmbeddedData.ReadInt32(3424) : EmbeddedData.ReadInt32(3428) != 0;
			return (short) (left / right);
		}

		public static short DivRem(short left, short right, out short remainder, out bool overflow)
		{
			remainder = (short) (left % right);
			overflow = right == EmbeddedData.ReadInt32(3432) ? left == EmbeddedData.ReadInt32(3436) : EmbeddedData.ReadInt32(3440) != 0;
			return (short) (left / right);
		}

		public static short Remainder(short left, short right, out bool overflow)
		{
			overflow = EmbeddedData.ReadInt32(3444) != 0;
			return (short) (left % right);
		}

		public static ushort Abs(ushort value, out bool overflow)
		{
			overflow = EmbeddedData.ReadInt32(3448) != 0;
			return value;
		}

		public static ushort Negate(ushort value, out bool overflow)
		{
			overflow = value > (uint) EmbeddedData.ReadInt32(3452);
			return value;
		}

		public static ushort Signum(ushort value, out bool overflow)
		{
			overflow = EmbeddedData.ReadInt32(3456) != 0;
			return (ushort) (value > (uint) EmbeddedData.ReadInt32(3460) ? 1 : 0);
		}

		public static ushort Add(ushort left, ushort right, out bool overflow)
		{
			// Widening to uint makes 65535 + 1 come out as 65536 before the check, and the ushort
			// cast then keeps 0.
			uint num = (uint) left + (uint) right;
			overflow = num > (uint) EmbeddedData.ReadInt32(3464);
			return (ushort) num;
		}

		public static ushort Subtract(ushort left, ushort right, out bool overflow)
		{
			int num = (int) left - (int) right;
			overflow = num < EmbeddedData.ReadInt32(3468);
			return (ushort) num;
		}

		public static ushort Multiply(ushort left, ushort right, out bool overflow)
		{
			// Dividing the bound by right avoids forming the product for the check, and right is
			// tested for zero first so this division cannot throw; with a zero right the flag is
			// the stored value.
			overflow = right != (ushort) 0 ? left > EmbeddedData.ReadInt32(3472) / right : EmbeddedData.ReadInt32(3476) != 0;
			return (ushort) (left * right);
		}

		public static ushort Divide(ushort left, ushort right, out bool overflow)
		{
			overflow = EmbeddedData.ReadInt32(3480) != 0;
			return (ushort) (left / right);
		}

		public static ushort DivRem(ushort left, ushort right, out ushort remainder, out bool overflow)
		{
			overflow = EmbeddedData.ReadInt32(3484) != 0;
			remainder = (ushort) (left % right);
			return (ushort) (left / right);
		}

		public static ushort Remainder(ushort left, ushort right, out bool overflow)
		{
			overflow = EmbeddedData.ReadInt32(3488) != 0;
			return (ushort) (left % right);
		}

		public static int Abs(int value, out bool overflow)
		{
			overflow = value == EmbeddedData.ReadInt32(3492);
			// The sign test and the negation both use the int input directly, so this result is
			// plain int arithmetic with no widening.
			return value < EmbeddedData.ReadInt32(3496) ? -value : value;
		}

		public static int Negate(int value, out bool overflow)
		{
			overflow = value == EmbeddedData.ReadInt32(3500);
			return -value;
		}

		public static int Signum(int value, out bool overflow)
		{
			overflow = EmbeddedData.ReadInt32(3504) != 0;
			return value < EmbeddedData.ReadInt32(3508) ? EmbeddedData.ReadInt32(3512) : ((uint) value > (uint) EmbeddedData.ReadInt32(3516) ? 1 : 0);
		}

		public static int Add(int left, int right, out bool overflow)
		{
			// Widening to long means two ints can never overflow the sum: int.MaxValue + 1 is
			// 2147483648 here, which the bound test then sees before the cast back to int.
			long num = (long) left + (long) right;
			overflow = num <= EmbeddedData.ReadInt32(3520) ? num < EmbeddedData.ReadInt32(3524) : EmbeddedData.ReadInt32(3528) != 0;
			return (int) num;
		}

		public static int Subtract(int left, int right, out bool overflow)
		{
			long num = (long) left - (long) right;
			overflow = num <= EmbeddedData.ReadInt32(3532) ? num < EmbeddedData.ReadInt32(3536) : EmbeddedData.ReadInt32(3540) != 0;
			return (int) num;
		}

		public static int Multiply(int left, int right, out bool overflow)
		{
			// A long holds any product of two ints, so 65536 * 65536 is 4294967296 here; narrowing
			// to int keeps the low 32 bits, giving 0.
			long num = (long) left * (long) right;
			overflow = num <= EmbeddedData.ReadInt32(3544) ? num < EmbeddedData.ReadInt32(3548) : EmbeddedData.ReadInt32(3552) != 0;
			return (int) num;
		}

		public static int Divide(int left, int right, out bool overflow)
		{
			overflow = right == EmbeddedData.ReadInt32(3556) ? left == EmbeddedData.ReadInt32(3560) : EmbeddedData.ReadInt32(3564) != 0;
			// When the flag is set the division is skipped and a stored value is returned instead,
			// so the operand pair the flag detects never reaches left / right.
			return overflow ? EmbeddedData.ReadInt32(3568) : left / right;
		}

		public static int DivRem(int left, int right, out int remainder, out bool overflow)
		{
			overflow = right == EmbeddedData.ReadInt32(3572) ? left == EmbeddedData.ReadInt32(3576) : EmbeddedData.ReadInt32(3580) != 0;
			// On the flagged pair both out values come from EmbeddedData and the division and
			// remainder are not evaluated; every other pair goes through the % and / operators.
			if (overflow)
			{
				remainder = EmbeddedData.ReadInt32(3584);
				return EmbeddedData.ReadInt32(3588);
			}
			remainder = left % right;
			return left / right;
		}

		public static int Remainder(int left, int right, out bool overflow)
		{
			overflow = EmbeddedData.ReadInt32(3592) != 0;
			// Here the flag is always the stored value, but the operand pair matching the two
			// stored values still returns a stored result instead of evaluating left % right.
			return right == EmbeddedData.ReadInt32(3596) && left == EmbeddedData.ReadInt32(3600) ? EmbeddedData.ReadInt32(3604) : left % right;
		}

		public static uint Abs(uint value, out bool overflow)
		{
			overflow = EmbeddedData.ReadInt32(3608) != 0;
			return value;
		}

		public static uint Negate(uint value, out bool overflow)
		{
			overflow = value > (uint) EmbeddedData.ReadInt32(3612);
			return value;
		}

		public static uint Signum(uint value, out bool overflow)
		{
			overflow = EmbeddedData.ReadInt32(3616) != 0;
			return value > (uint) EmbeddedData.ReadInt32(3620) ? 1U : 0U;
		}

		public static uint Add(uint left, uint right, out bool overflow)
		{
			// Summing in ulong keeps the carry out of 32 bits, so the check sees the true sum of
			// any two uint values.
			ulong num = (ulong) left + (ulong) right;
			overflow = num > (uint) EmbeddedData.ReadInt32(3624);
			return (uint) num;
		}

		public static uint Subtract(uint left, uint right, out bool overflow)
		{
			// A long difference can be negative, so 3 - 5 is -2 here and the uint cast then yields
			// 4294967294.
			long num = (long) left - (long) right;
			overflow = num < EmbeddedData.ReadInt32(3628);
			return (uint) num;
		}

		public static uint Multiply(uint left, uint right, out bool overflow)
		{
			// The same divide-the-bound test as the ushort version decides the flag without
			// forming a wider product; the product itself is then computed in uint.
			overflow = right != 0U ? left > (uint) EmbeddedData.ReadInt32(3632) / right : EmbeddedData.ReadInt32(3636) != 0;
			return left * right;
		}

		public static uint Divide(uint left, uint right, out bool overflow)
		{
			overflow = EmbeddedData.ReadInt32(3640) != 0;
			return left / right;
		}

		public static uint DivRem(uint left, uint right, out uint remainder, out bool overflow)
		{
			overflow = EmbeddedData.ReadInt32(3644) != 0;
			remainder = left % right;
			return left / right;
		}

		public static uint Remainder(uint left, uint right, out bool overflow)
		{
			overflow = EmbeddedData.ReadInt32(3648) != 0;
			return left % right;
		}

		public static long Abs(long value, out bool overflow)
		{
			overflow = value == EmbeddedData.ReadInt64(3652);
			return value < EmbeddedData.ReadInt32(3660) ? -value : value;
		}

		public static long Negate(long value, out bool overflow)
		{
			overflow = value == EmbeddedData.ReadInt64(3664);
			return -value;
		}

		public static long Signum(long value, out bool overflow)
		{
			overflow = EmbeddedData.ReadInt32(3672) != 0;
			return value < EmbeddedData.ReadInt32(3676) ? EmbeddedData.ReadInt32(3680) : ((ulong) value > (ulong) EmbeddedData.ReadInt32(3684) ? 1L : 0L);
		}

		public static long Add(long left, long right, out bool overflow)
		{
			// No wider integer type is available, so the test compares left against a stored bound
			// minus right instead of forming the sum first; the branch taken depends on how right
			// compares with the value read at offset 3688, then with the one at offset 3700.
			if (right > EmbeddedData.ReadInt32(3688) && left > EmbeddedData.ReadInt64(3692) - right)
				overflow = EmbeddedData.ReadInt32(3716) != 0;
			else if (right < EmbeddedData.ReadInt32(3700))
				overflow = left < EmbeddedData.ReadInt64(3704) - right;
			else
				overflow = EmbeddedData.ReadInt32(3712) != 0;
			return left + right;
		}

		public static long Subtract(long left, long right, out bool overflow)
		{
			// This mirrors Add with the inequalities reversed: right is compared with stored
			// values, and left is compared with a stored bound plus right.
			if (right < EmbeddedData.ReadInt32(3720) && left > EmbeddedData.ReadInt64(3724) + right)
				overflow = EmbeddedData.ReadInt32(3748) != 0;
			else if (right > EmbeddedData.ReadInt32(3732))
				overflow = left < EmbeddedData.ReadInt64(3736) + right;
			else
				overflow = EmbeddedData.ReadInt32(3744) != 0;
			return left - right;
		}

		public static long Multiply(long left, long right, out bool overflow)
		{
			// The flag is decided separately by MultiplyOverflows, and the product returned is the
			// plain long multiplication.
			overflow = CheckedArithmetic.MultiplyOverflows(left, right);
			return left * right;
		}

		/// <summary>
		/// Decides overflow for a 64-bit product by splitting magnitudes into 32-bit halves and
		/// building the product from 32-by-32 partial products, returning early with a stored flag
		/// as soon as one of its tests decides the case.
		/// </summary>
		private static bool MultiplyOverflows(long left, long right)
		{
			long num3 = 0;
			// This value combines the high parts of both operands before they are made
			// non-negative; its sign later chooses which final bound check applies.
			int num1 = (int) (CheckedArithmetic.HighPart(left) ^ CheckedArithmetic.HighPart(right));
			// Both operands are replaced by their magnitudes, so the partial products below work
			// on non-negative values.
			if (left < EmbeddedData.ReadInt32(3752))
				left = -left;
			if (right < EmbeddedData.ReadInt32(3756))
				right = -right;
			uint num2 = CheckedArithmetic.HighPart(left);
			uint num4 = CheckedArithmetic.HighPart(right);
			ulong num5;
			// A cross term is formed only when at most one operand has a non-zero high part; when
			// both do, the method returns at once without multiplying.
			if (num2 == 0U)
				num5 = CheckedArithmetic.BigMul(num4, (uint) left);
			else if (num4 != 0U)
				return EmbeddedData.ReadInt32(3760) != 0;
			else
				num5 = CheckedArithmetic.BigMul(num2, (uint) right);
			// A cross term with a non-zero high part decides the result immediately, before any
			// addition that could carry.
			if (CheckedArithmetic.HighPart((long) num5) != 0U)
				return EmbeddedData.ReadInt32(3764) != 0;
			// The low-by-low product is added to the cross term shifted left by a stored count,
			// giving the full magnitude of the product.
			num3 = (long) CheckedArithmetic.BigMul((uint) left, (uint) right) + ((long) num5 << (int) EmbeddedData.ReadInt32(3768));
			// If the high part of the sum is smaller than the cross term, the addition carried
			// past 64 bits, and this case also returns early.
			if (CheckedArithmetic.HighPart(num3) < (uint) num5)
				return EmbeddedData.ReadInt32(3772) != 0;
			// The sign from the first step selects the branch: one compares the magnitude with a
			// stored value, the other negates it first and compares that.
			if (num1 >= EmbeddedData.ReadInt32(3776))
			{
				if (num3 < EmbeddedData.ReadInt32(3780))
					return EmbeddedData.ReadInt32(3784) != 0;
			}
			else
			{
				num3 = -num3;
				if (num3 > EmbeddedData.ReadInt32(3788))
					return EmbeddedData.ReadInt32(3792) != 0;
			}
			return EmbeddedData.ReadInt32(3796) != 0;
		}

		/// <summary>
		/// Uses the unsigned right shift, so the vacated upper bits are zeros whatever the sign of
		/// value; the shift count is read from EmbeddedData.
		/// </summary>
		private static uint HighPart(long value) => (uint) (value >>> (int) EmbeddedData.ReadInt32(3800));

		/// <summary>
		/// Widening one operand to ulong before multiplying means any two uint values multiply
		/// without wrapping.
		/// </summary>
		private static ulong BigMul(uint left, uint right) => (ulong) left * (ulong) right;

		public static long Divide(long left, long right, out bool overflow)
		{
			overflow = right == EmbeddedData.ReadInt32(3804) ? left == EmbeddedData.ReadInt64(3808) : EmbeddedData.ReadInt32(3816) != 0;
			// As with the int version, the flagged pair returns a stored value and skips the
			// division.
			return overflow ? EmbeddedData.ReadInt64(3820) : left / right;
		}

		/// <summary>
		/// Both out values are stored values on the flagged pair, so that pair never reaches the /
		/// or % operators.
		/// </summary>
		public static long DivRem(long left, long right, out long remainder, out bool overflow)
		{
			overflow = right == EmbeddedData.ReadInt32(3828) ? left == EmbeddedData.ReadInt64(3832) : EmbeddedData.ReadInt32(3840) != 0;
			if (overflow)
			{
				remainder = EmbeddedData.ReadInt32(3844);
				return EmbeddedData.ReadInt64(3848);
			}
			remainder = left % right;
			return left / right;
		}

		public static long Remainder(long left, long right, out bool overflow)
		{
			overflow = EmbeddedData.ReadInt32(3856) != 0;
			// The operand pair matching the two stored values returns a stored result instead of
			// evaluating left % right; all others use the % operator.
			return right == EmbeddedData.ReadInt32(3860) && left == EmbeddedData.ReadInt64(3864) ? EmbeddedData.ReadInt32(3872) : left % right;
		}

		public static ulong Abs(ulong value, out bool overflow)
		{
			overflow = EmbeddedData.ReadInt32(3876) != 0;
			return value;
		}

		public static ulong Negate(ulong value, out bool overflow)
		{
			overflow = value > (ulong) EmbeddedData.ReadInt32(3880);
			return value;
		}

		public static ulong Signum(ulong value, out bool overflow)
		{
			overflow = EmbeddedData.ReadInt32(3884) != 0;
			return value > (ulong) EmbeddedData.ReadInt32(3888) ? 1UL : 0UL;
		}

		public static ulong Add(ulong left, ulong right, out bool overflow)
		{
			// The flag is decided before the addition by comparing left with a stored value minus
			// right, cast to ulong, so the sum is never needed for the check.
			overflow = left > (ulong) (EmbeddedData.ReadInt32(3892) - (long) right);
			return left + right;
		}

		public static ulong Subtract(ulong left, ulong right, out bool overflow)
		{
			// The flag is set exactly when right exceeds left; for example 3 - 5 is flagged true,
			// while 5 - 3 is false.
			overflow = left < right;
			return left - right;
		}

		public static ulong Multiply(ulong left, ulong right, out bool overflow)
		{
			// Same pattern as the other unsigned Multiply methods: a zero right skips the division
			// and the flag comes from the stored value.
			overflow = right != 0UL ? left > (ulong) EmbeddedData.ReadInt32(3896) / right : EmbeddedData.ReadInt32(3900) != 0;
			return left * right;
		}

		public static ulong Divide(ulong left, ulong right, out bool overflow)
		{
			overflow = EmbeddedData.ReadInt32(3904) != 0;
			return left / right;
		}

		public static ulong DivRem(ulong left, ulong right, out ulong remainder, out bool overflow)
		{
			overflow = EmbeddedData.ReadInt32(3908) != 0;
			remainder = left % right;
			return left / right;
		}

		public static ulong Remainder(ulong left, ulong right, out bool overflow)
		{
			overflow = EmbeddedData.ReadInt32(3912) != 0;
			return left % right;
		}

		public static float Signum(float value, out bool overflow)
		{
			overflow = float.IsNaN(value);
			// A NaN input sets the flag and is returned unchanged; any other value goes through
			// the nested comparison, and the negative branch returns the value read at offset
			// 3932.
			return overflow ? value : (value >= EmbeddedData.ReadSingle(3928) ? ((Math.Abs(value) < EmbeddedData.ReadSingle(3936) ? 1 : 0) == EmbeddedData.ReadInt32(3940) ? 1 : 0) : EmbeddedData.ReadInt32(3932));
		}

		public static double Signum(double value, out bool overflow)
		{
			overflow = double.IsNaN(value);
			// Same structure as the float version, except that the comparisons read double values
			// from EmbeddedData.
			return overflow ? value : (value >= EmbeddedData.ReadDouble(3984) ? ((Math.Abs(value) < EmbeddedData.ReadDouble(3996) ? 1 : 0) == EmbeddedData.ReadInt32(4004) ? 1 : 0) : EmbeddedData.ReadInt32(3992));
		}

		/// <summary>
		/// The decimal methods have no overflow flag; System.Decimal throws OverflowException when
		/// a result is out of range.
		/// </summary>
		public static decimal Negate(decimal value) => decimal.Negate(value);

		public static decimal Add(decimal left, decimal right) => decimal.Add(left, right);

		public static decimal Subtract(decimal left, decimal right) => decimal.Subtract(left, right);

		public static decimal Multiply(decimal left, decimal right) => decimal.Multiply(left, right);

		/// <summary>
		/// System.Decimal throws DivideByZeroException when right is zero, as does Remainder below.
		/// </summary>
		public static decimal Divide(decimal left, decimal right) => decimal.Divide(left, right);

		public static decimal Remainder(decimal left, decimal right) => decimal.Remainder(left, right);

		/// <summary>
		/// Joining two strings is handed entirely to TextJoiner.Concat, so its rules for empty or
		/// null input apply here.
		/// </summary>
		public static string Add(string left, string right)
		{
			return string.Concat(left, right);
		}
	}
}
