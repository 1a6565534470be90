/*
 * The writer host's transaction clock, the key of the last transaction handed out. NextKey
 * hands out the next key; SetCounter moves the clock to a key loaded from a primed ledger.
 */
using System.Threading;

namespace Ledger;

public sealed partial class RevisionClock
{
    private long counter;

    public long CurrentKey() => Interlocked.Read(ref counter);

    public long NextKey() => Interlocked.Increment(ref counter);

    public void SetCounter(long key) => Interlocked.Exchange(ref counter, key);
}
