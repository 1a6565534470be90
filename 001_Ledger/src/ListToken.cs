/*
 * Call proxy; hands a record list to a program element.
 */
namespace Ledger;

internal static partial class ListToken
{
    internal static void Call(IProgramElement element, System.Collections.Generic.IEnumerable<IRecordHeader> instructions) => element.Instructions = instructions;
}
