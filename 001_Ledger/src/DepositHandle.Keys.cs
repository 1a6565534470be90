/*
 * What a deposit handle holds (IWriterHost.DepositApi makes one from them): the program it
 * goes to, the revision and transition keys, and the entrant records (the encoded units) it
 * carries.
 */
using System.Collections.Generic;

namespace Ledger;

public partial class DepositHandle
{
    public long ProgramKey { get; set; }

    public long RevisionKey { get; set; }

    public long TransitionKey { get; set; }

    public IEnumerable<IEntrantRecord> Encoded { get; set; } = new List<IEntrantRecord>();
}
