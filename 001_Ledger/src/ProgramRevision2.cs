/*
 * Groups a program id, a revision id and a tracked set, all fixed at construction, with a list of
 * deposits that starts empty and is filled afterwards.
 */
#nullable enable
using System.Collections.ObjectModel;

namespace Ledger
{
    internal sealed class ProgramRevision2
    {
        private readonly BelteRia.Identity.ShortId programId;
        private readonly BelteRia.Identity.ShortId revisionId;
        private readonly ITrackedSet tracker;
        /// <summary>
        /// The collection is created here and never replaced, so Deposits is never null, and
        /// callers change it in place through the property.
        /// </summary>
        private readonly Collection<Deposit> deposits =
            new Collection<Deposit>();
        public ProgramRevision2(BelteRia.Identity.ShortId programId, BelteRia.Identity.ShortId revisionId, ITrackedSet tracker)
        {
            this.programId = programId;
            this.revisionId = revisionId;
            // The tracker is stored as passed, with no null check.
            this.tracker = tracker;
        }
        internal BelteRia.Identity.ShortId ProgramId
        {
            get
            {
                return programId;
            }
        }
        internal BelteRia.Identity.ShortId RevisionId
        {
            get
            {
                return revisionId;
            }
        }
        internal ITrackedSet Tracker
        {
            get
            {
                return tracker;
            }
        }
        internal Collection<Deposit> Deposits
        {
            get
            {
                return deposits;
            }
        }
    }
}
