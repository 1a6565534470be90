/*
 * Call proxy; tells whether two strings differ (ordinal, as the != operator).
 */
namespace Ledger;

internal static partial class StringEqualityChecker
{
    internal static bool Evaluate(string a, string b) => a != b;
}
