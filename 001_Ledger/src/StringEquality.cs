/*
 * Call proxy; tells whether two strings are equal (ordinal, as the == operator).
 */
namespace Ledger;

internal static partial class StringEquality
{
    internal static bool Evaluate(string a, string b) => a == b;

    internal static bool AreEqual(string a, string b) => Evaluate(a, b);
}
