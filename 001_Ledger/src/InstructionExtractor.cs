/*
 * Call proxy; the instruction block of a program element (the chunks Transaction.Frag yields are instruction blocks).
 */
namespace Ledger;

internal static partial class InstructionExtractor
{
    internal static InstructionBlock Extract(IProgramElement element) => element as InstructionBlock ?? new InstructionBlock(element.ProgramKey, element.ElementKey, element.Instructions);
}
