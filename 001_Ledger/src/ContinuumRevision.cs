/*
 * Carries a continuum revision id and its acidity, both settable, with a read hash and linear id
 * that stay as constructed.
 */
using BelteRia.Acid;
using BelteRia.Acid.Interfaces;
using BelteRia.Reference;

namespace Ledger;

public sealed partial class ContinuumRevision : IContinuum
{
    private string _revisionId;
    private Acidity _acidity;
    private readonly int _readHash;
    private readonly string _linearId8;

    public ContinuumRevision(string revisionId, Acidity acidity, int readHash = 0, string linearId8 = "IDENTITY")
    {
        RevisionId = revisionId;
        Acidity = acidity;
        _readHash = readHash;
        _linearId8 = linearId8;
    }

    public string RevisionId
    {
        get => _revisionId;
        set => _revisionId = value;
    }

    public Acidity Acidity
    {
        get => _acidity;
        set => _acidity = value;
    }

    /// <summary>
    /// Shared by all revisions; each access reads embedded data anew.
    /// </summary>
    public static int PcrHash => EmbeddedData.ReadInt32(39788);

    public int ReadHash => _readHash;
    public string LinearId8 => _linearId8;
}
