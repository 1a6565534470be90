/*
 * Call proxy; reads the record headers of a program element.
 */
namespace Ledger;

internal static partial class ProgramElementInstructions
{
    internal static System.Collections.Generic.IEnumerable<IRecordHeader> Call(IProgramElement element) => element.Instructions;
}
