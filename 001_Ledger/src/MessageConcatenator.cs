/*
 * Call proxy; joins texts end to end.
 */
namespace Ledger;

internal static partial class MessageConcatenator
{
    internal static string Concat(string a, string b, string c) => string.Concat(a, b, c);
}
