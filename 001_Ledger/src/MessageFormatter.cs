/*
 * Call proxy; joins texts.
 */
namespace Ledger;

internal static partial class MessageFormatter
{
    internal static string Concat(string a, string b, string c) => string.Concat(a, b, c);
    internal static string Format(string a, string b, string c) => string.Concat(a, b, c);

    internal static string Create(string a, string b, string c) => string.Concat(a, b, c);
}
