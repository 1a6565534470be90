/*
 * .NET Framework has no string.EndsWith(char); this gives the net48 build the call that .NET
 * offers (RealmClient's path segments).
 */
#if NETFRAMEWORK
namespace Ledger;

internal static class StringEndsWithPolyfill
{
    internal static bool EndsWith(this string text, char value) => text.Length != 0 && text[text.Length - 1] == value;
}
#endif
