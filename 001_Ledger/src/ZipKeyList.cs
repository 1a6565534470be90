/*
 * A pull request and answer: a program key and the content keys asked for, with a read hash
 * and a linear id fixed at construction.
 */
namespace Ledger;

public sealed partial class ZipKeyList : IKeyedRecord
{
    public ZipKeyList(long programKey, System.Collections.Generic.IEnumerable<ZipKey> collection, int readHash = 0, string linearId8 = "IDENTITY")
    {
        ProgramKey = programKey;
        Collection = collection;
        ReadHash = readHash;
        LinearId8 = linearId8;
    }

    public long ProgramKey { get; set; }

    public System.Collections.Generic.IEnumerable<ZipKey> Collection { get; set; }

    public int ReadHash { get; }

    public string LinearId8 { get; }
}
