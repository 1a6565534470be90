/*
 * Call proxy; joins two texts end to end.
 */
namespace Ledger;

internal static partial class StringConcatenator
{
    internal static string Concat(string a, string b) => string.Concat(a, b);
}
