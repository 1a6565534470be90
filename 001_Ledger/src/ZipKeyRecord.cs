/*
 * A push request and answer: a program key and one stored content (revision), with a read
 * hash and a linear id fixed at construction.
 */
namespace Ledger;

public sealed partial class ZipKeyRecord : IProgramKeyed
{
    public ZipKeyRecord(long programKey, ZipKey zipKey, int readHash = 0, string linearId8 = "IDENTITY")
    {
        ProgramKey = programKey;
        ZipKey = zipKey;
        ReadHash = readHash;
        LinearId8 = linearId8;
    }

    public long ProgramKey { get; set; }

    public ZipKey ZipKey { get; set; }

    public int ReadHash { get; }

    public string LinearId8 { get; }
}
