/*
 * The program element that a fragment block is made for: the program and element keys and
 * the record headers handed to it, with a read hash and a linear id fixed at construction.
 */
namespace Ledger;

public sealed partial class InstructionBlock : IProgramElement
{
    public InstructionBlock(long programKey, long elementKey, System.Collections.Generic.IEnumerable<IRecordHeader> instructions, int readHash = 0, string linearId8 = "IDENTITY")
    {
        ProgramKey = programKey;
        ElementKey = elementKey;
        Instructions = instructions;
        ReadHash = readHash;
        LinearId8 = linearId8;
    }

    public long ProgramKey { get; set; }

    public long ElementKey { get; set; }

    public System.Collections.Generic.IEnumerable<IRecordHeader> Instructions { get; set; }

    public int ReadHash { get; }

    public string LinearId8 { get; }
}
