/*
 * Call proxy; hands a record list to a program element.
 */
namespace Ledger;

internal static partial class ProgramElementInstructionsSetter
{
    internal static void Call(IProgramElement element, System.Collections.Generic.IEnumerable<IRecordHeader> instructions) => element.Instructions = instructions;
    internal static void Invoke(IProgramElement element, System.Collections.Generic.IEnumerable<IRecordHeader> instructions) => element.Instructions = instructions;
}
