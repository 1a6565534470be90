/*
 * The registry of the latest revision of each program (the writer host's Filter). Register
 * keeps a revision when its program has none yet or an older one, and says whether it did.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelteRia.Identity;

namespace Ledger;

public sealed partial class RevisionRegistry : IRevisionRegistry
{
    private readonly Dictionary<string, ITransactionRecord> latest = new Dictionary<string, ITransactionRecord>(StringComparer.Ordinal);

    public ITransactionRecord GetOrAddRevision(ShortId id)
    {
        lock (latest)
        {
            string program = IdFormatter.Format(id);
            if (!latest.TryGetValue(program, out ITransactionRecord? revision))
            {
                revision = new Revision(program, default, DateTime.UtcNow, 0L);
                latest.Add(program, revision);
            }

            return revision;
        }
    }

    /// <summary>
    /// The latest revision registered at or before the time.
    /// </summary>
    public ITransactionRecord GetRevisionAt(DateTime time)
    {
        lock (latest)
        {
            return latest.Values.Where(r => r.ConsensusTime <= time).OrderBy(r => r, new RevisionComparer()).Last();
        }
    }

    public bool Register(ITransactionRecord revision)
    {
        lock (latest)
        {
            if (latest.TryGetValue(revision.ConsensusProgram, out ITransactionRecord? known) && known.ConsensusTicks >= revision.ConsensusTicks)
            {
                return false;
            }

            latest[revision.ConsensusProgram] = revision;
            return true;
        }
    }
}
