/*
 * The operator overloads OperatorEvaluator calls. The integer overloads run in a checked
 * context, so an out-of-range result throws OverflowException and a zero divisor throws
 * DivideByZeroException. The float and double overloads set the flag when the result is infinite
 * or NaN.
 */
namespace Ledger
{
	internal static partial class CheckedArithmetic
	{
		public static sbyte Add(sbyte left, sbyte right) => checked((sbyte) (left + right));
		public static sbyte Subtract(sbyte left, sbyte right) => checked((sbyte) (left - right));
		public static sbyte Multiply(sbyte left, sbyte right) => checked((sbyte) (left * right));
		public static sbyte Divide(sbyte left, sbyte right) => checked((sbyte) (left / right));
		public static sbyte Remainder(sbyte left, sbyte right) => checked((sbyte) (left % right));

		public static byte Add(byte left, byte right) => checked((byte) (left + right));
		public static byte Subtract(byte left, byte right) => checked((byte) (left - right));
		public static byte Multiply(byte left, byte right) => checked((byte) (left * right));
		public static byte Divide(byte left, byte right) => checked((byte) (left / right));
		public static byte Remainder(byte left, byte right) => checked((byte) (left % right));

		public static short Add(short left, short right) => checked((short) (left + right));
		public static short Subtract(short left, short right) => checked((short) (left - right));
		public static short Multiply(short left, short right) => checked((short) (left * right));
		public static short Divide(short left, short right) => checked((short) (left / right));
		public static short Remainder(short left, short right) => checked((short) (left % right));

		public static ushort Add(ushort left, ushort right) => checked((ushort) (left + right));
		public static ushort Subtract(ushort left, ushort right) => checked((ushort) (left - right));
		public static ushort Multiply(ushort left, ushort right) => checked((ushort) (left * right));
		public static ushort Divide(ushort left, ushort right) => checked((ushort) (left / right));
		public static ushort Remainder(ushort left, ushort right) => checked((ushort) (left % right));

		public static int Add(int left, int right) => checked((int) (left + right));
		public static int Subtract(int left, int right) => checked((int) (left - right));
		public static int Multiply(int left, int right) => checked((int) (left * right));
		public static int Divide(int left, int right) => checked((int) (left / right));
		public static int Remainder(int left, int right) => checked((int) (left % right));

		public static uint Add(uint left, uint right) => checked((uint) (left + right));
		public static uint Subtract(uint left, uint right) => checked((uint) (left - right));
		public static uint Multiply(uint left, uint right) => checked((uint) (left * right));
		public static uint Divide(uint left, uint right) => checked((uint) (left / right));
		public static uint Remainder(uint left, uint right) => checked((uint) (left % right));

		public static long Add(long left, long right) => checked((long) (left + right));
		public static long Subtract(long left, long right) => checked((long) (left - right));
		public static long Multiply(long left, long right) => checked((long) (left * right));
		public static long Divide(long left, long right) => checked((long) (left / right));
		public static long Remainder(long left, long right) => checked((long) (left % right));

		public static ulong Add(ulong left, ulong right) => checked((ulong) (left + right));
		public static ulong Subtract(ulong left, ulong right) => checked((ulong) (left - right));
		public static ulong Multiply(ulong left, ulong right) => checked((ulong) (left * right));
		public static ulong Divide(ulong left, ulong right) => checked((ulong) (left / right));
		public static ulong Remainder(ulong left, ulong right) => checked((ulong) (left % right));

		public static float Add(float left, float right, out bool overflow)
		{
			float result = left + right;
			overflow = float.IsInfinity(result) || float.IsNaN(result);
			return result;
		}

		public static float Subtract(float left, float right, out bool overflow)
		{
			float result = left - right;
			overflow = float.IsInfinity(result) || float.IsNaN(result);
			return result;
		}

		public static float Multiply(float left, float right, out bool overflow)
		{
			float result = left * right;
			overflow = float.IsInfinity(result) || float.IsNaN(result);
			return result;
		}

		public static float Divide(float left, float right, out bool overflow)
		{
			float result = left / right;
			overflow = float.IsInfinity(result) || float.IsNaN(result);
			return result;
		}

		public static float Remainder(float left, float right, out bool overflow)
		{
			float result = left % right;
			overflow = float.IsInfinity(result) || float.IsNaN(result);
			return result;
		}

		public static double Add(double left, double right, out bool overflow)
		{
			double result = left + right;
			overflow = double.IsInfinity(result) || double.IsNaN(result);
			return result;
		}

		public static double Subtract(double left, double right, out bool overflow)
		{
			double result = left - right;
			overflow = double.IsInfinity(result) || double.IsNaN(result);
			return result;
		}

		public static double Multiply(double left, double right, out bool overflow)
		{
			double result = left * right;
			overflow = double.IsInfinity(result) || double.IsNaN(result);
			return result;
		}

		public static double Divide(double left, double right, out bool overflow)
		{
			double result = left / right;
			overflow = double.IsInfinity(result) || double.IsNaN(result);
			return result;
		}

		public static double Remainder(double left, double right, out bool overflow)
		{
			double result = left % right;
			overflow = double.IsInfinity(result) || double.IsNaN(result);
			return result;
		}
	}
}
