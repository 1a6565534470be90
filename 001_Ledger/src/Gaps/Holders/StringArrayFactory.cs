/*
 * Gap: call proxy; makes a string array of the given length.
 */
#nullable enable
namespace Ledger;

internal static partial class StringArrayFactory
{
    internal static string[] Create(int length) => new string[length];

    internal static string[] Allocate(int length) => new string[length];
}
