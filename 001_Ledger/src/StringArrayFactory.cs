/*
 * Call proxy; a new string array of the given length (the details of an incident).
 */
namespace Ledger;

internal static partial class StringArrayFactory
{
    internal static string[] Create(int length) => new string[length];

    internal static string[] Allocate(int length) => Create(length);
}
