/*
 * The deposit handle the writer host hands out (DepositApi): the program, revision and
 * transition keys and the entrant records it carries, with a read hash and a linear id fixed at
 * construction.
 */
using System.Collections.Generic;

namespace Ledger;

public sealed partial class KeyedRecord : DepositHandle
{
    public KeyedRecord(long programKey, long revisionKey, long transitionKey, IEnumerable<IEntrantRecord> encoded, int readHash = 0, string linearId8 = "IDENTITY")
    {
        ProgramKey = programKey;
        RevisionKey = revisionKey;
        TransitionKey = transitionKey;
        Encoded = encoded;
        ReadHash = readHash;
        LinearId8 = linearId8;
    }

    public int ReadHash { get; }

    public string LinearId8 { get; }
}
