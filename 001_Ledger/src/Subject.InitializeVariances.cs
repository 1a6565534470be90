/*
 * Subject's variance lists are built by its constructor; the first read of Elements or
 * Fields marks them active, under the subject's lock.
 */
namespace Ledger;

public sealed partial class Subject
{
    private void InitializeVariances()
    {
        lock (syncRoot)
        {
            isActive = true;
        }
    }
}
