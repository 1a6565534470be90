/*
 * Call proxy; hands a record list to a program element.
 */
namespace Ledger;

internal static partial class SharedHolder052
{
    internal static void Invoke(IProgramElement element, System.Collections.Generic.IEnumerable<IRecordHeader> instructions) => element.Instructions = instructions;

    internal static void Call(IProgramElement element, System.Collections.Generic.IEnumerable<IRecordHeader> instructions) => element.Instructions = instructions;
}
