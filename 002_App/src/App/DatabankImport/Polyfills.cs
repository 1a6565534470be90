/*
 * String members the code calls that .NET Framework 4.8 lacks; built for net48 only.
 */
#if NETFRAMEWORK
namespace App.DatabankImport;

internal static class Polyfills
{
    public static string[] Split(this string text, char separator, StringSplitOptions options) =>
        text.Split(new[] { separator }, options);
}
#endif
