/*
 * String member SqlSchemaReader calls that .NET Framework 4.8 lacks; built for net48 only.
 */
#if NETFRAMEWORK
namespace App.DatabankImport;

internal static class SqlPolyfills
{
    public static bool StartsWith(this string text, char value) => text.Length > 0 && text[0] == value;
}
#endif
