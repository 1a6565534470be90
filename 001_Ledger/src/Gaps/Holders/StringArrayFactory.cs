/*
 * Gap: call proxy; creates a string array of a given length.
 */
namespace Ledger;

internal static partial class StringArrayFactory
{
    internal static string[] Create(int length) => new string[length];
}
