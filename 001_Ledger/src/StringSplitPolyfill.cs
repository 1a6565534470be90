/*
 * .NET Framework has no string.Split(string, StringSplitOptions) or string.Split(char,
 * StringSplitOptions); this gives the net48 build the same calls that .NET offers.
 */
#if NETFRAMEWORK
namespace Ledger;

internal static class StringSplitPolyfill
{
    internal static string[] Split(this string text, string separator, System.StringSplitOptions options) =>
        text.Split(new[] { separator }, options);

    internal static string[] Split(this string text, char separator, System.StringSplitOptions options) =>
        text.Split(new[] { separator }, options);
}
#endif
