/*
 * A revision that carries only a consensus time, the probe SearchIndex searches its
 * time-ordered revisions with.
 */
namespace Ledger;

public sealed partial class Revision
{
    public Revision(System.DateTime consensusTime)
        : this(string.Empty, default, consensusTime, 0L)
    {
    }
}
