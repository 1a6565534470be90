/*
 * Call proxy; creates arrays of a given length.
 */
namespace Ledger;

internal static partial class ArrayFactory
{
    internal static char[] CreateChars(int length) => new char[length];

    internal static IRecordHeader[] Create(int length) => new IRecordHeader[length];
}
