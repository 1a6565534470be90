/*
 * Holds a begin request's time limit, which can be replaced later, and a read hash and linear id
 * that are fixed at construction.
 */
using BelteRia.Identity;
using BelteRia.Acid.Interfaces;

namespace Ledger;

public sealed class BeginRequest : IBeginApi
{
    private ITimeLimit _timeLimit;
    private readonly int _readHash;
    private readonly string _linearId8;

    public BeginRequest(ITimeLimit timeLimit, int readHash = 0, string linearId8 = "IDENTITY")
    {
        TimeLimit = timeLimit;
        _readHash = readHash;
        _linearId8 = linearId8;
    }

    public ITimeLimit TimeLimit { get => _timeLimit; set => _timeLimit = value; }
    /// <summary>
    /// Static and expression-bodied, so each access reads embedded data again and every request
    /// sees the same value.
    /// </summary>
    public static int SeqAckHash => EmbeddedData.ReadInt32(39748);
    public int ReadHash => _readHash;
    public string LinearId8 => _linearId8;
}
