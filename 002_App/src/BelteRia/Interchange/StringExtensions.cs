/*
 * String helpers the importers call.
 */
namespace BelteRia.Interchange;

public static partial class StringExtensions
{
    public static bool EqualsOrdinal(this string text, string other) => string.Equals(text, other, StringComparison.Ordinal);
}
