/*
 * One change record of a fragment block: the record key, its hash pair and the operation,
 * with a read hash and a linear id fixed at construction.
 */
namespace Ledger;

public sealed partial class InstructionRecord : IRecordHeader
{
    public InstructionRecord(long recordKey, int rash, byte[] hash, BelteRia.Reference.OperationType operationType, int readHash = 0, string linearId8 = "IDENTITY")
    {
        RecordKey = recordKey;
        Rash = rash;
        Hash = hash;
        OperationType = operationType;
        ReadHash = readHash;
        LinearId8 = linearId8;
    }

    public long RecordKey { get; set; }

    public int Rash { get; set; }

    public byte[] Hash { get; set; }

    public BelteRia.Reference.OperationType OperationType { get; set; }

    public int ReadHash { get; }

    public string LinearId8 { get; }
}
