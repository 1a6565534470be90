/*
 * Implements IDelete as a plain holder: the constructor stores four values, and two stay settable
 * through properties while the other two are fixed once constructed.
 */
#pragma warning disable CS1591



using BelteRia.Bind.Interfaces;





namespace Ledger;





public sealed class DeletableRecord : IDelete
{
    int pcr;
    string recordId;
    private readonly int readHash;
    private readonly string linearId8;





    public DeletableRecord(int PCR, string RECORDID, int READHASH = 0, string LINEARID8 = "IDENTITY")
    {
        // Goes through the property setters, which only write the backing fields.
        Pcr = PCR;
        RecordId = RECORDID;
        readHash = READHASH;
        linearId8 = LINEARID8;
    }





    public int Pcr
    {
        get => pcr;
        set => pcr = value;
    }

    public string RecordId
    {
        get => recordId;
        set => recordId = value;
    }

    public int ReadHash => readHash;

    public string LinearId8 => linearId8;
}
