/*
 * Carries only a revision id for a continuum request, settable after construction, with a read
 * hash and linear id that stay fixed.
 */
using BelteRia.Acid;
using BelteRia.Acid.Interfaces;

namespace Ledger;

public sealed partial class RevisionApi : IContinuumApi
{
    private string _revisionId;
    private readonly int _readHash;
    private readonly string _linearId8;

    public RevisionApi(string revisionId, int readHash = 0, string linearId8 = "IDENTITY")
    {
        RevisionId = revisionId;
        _readHash = readHash;
        _linearId8 = linearId8;
    }

    public string RevisionId { get => _revisionId; set => _revisionId = value; }
    /// <summary>
    /// Static, so it is the same for every request.
    /// </summary>
    public static int SeqAckHash => EmbeddedData.ReadInt32(39792);
    public int ReadHash => _readHash;
    public string LinearId8 => _linearId8;
}
