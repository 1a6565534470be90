/*
 * Call proxy; joins texts.
 */
namespace Ledger;

internal static partial class TextJoiner
{
    internal static string Concat(string a, string b) => string.Concat(a, b);

    internal static string Build(string a, string b) => string.Concat(a, b);

    internal static string Format(string a, string b) => string.Concat(a, b);

    internal static string Join(string a, string b) => string.Concat(a, b);

    internal static string Apply(string a, string b) => string.Concat(a, b);
}
