/*
 * Records ledger transactions into per-denomination sync programs and exposes lookups over them.
 * The registry list stays sorted by program key, so every lookup is a binary search, and Find
 * inserts missing programs at their sorted position. Add parses the consensus program, then
 * enlists one entry per core-transaction deposit, plus one for the transaction's own deposit.
 * Afterwards it raises the touched programs' SyncKey to the consensus ticks. Track returns a
 * checkpoint only for a program that already exists and never creates one.
 */
namespace Ledger
{
    using System;
    using System.Collections.Generic;
    using BelteRia.Identity;

    public sealed class ProgramRegistry : ILedger
    {
        /// <summary>
        /// Set only by Find, to the first program it creates whose key equals an embedded key. Add
        /// then raises that program's SyncKey on every call, whether or not it was touched.
        /// </summary>
        private ISyncSession2? m_TrimHead;
        /// <summary>
        /// Kept sorted by ProgramKey; BinarySearch in Track and Find depends on that order.
        /// </summary>
        private readonly List<ISyncSession2> m_Programs = new List<ISyncSession2>(EmbeddedData.ReadInt32(40000));
        public IReadOnlyList<ISyncSession2> Entries => this.m_Programs;

        public void Add(ITransactionDefinition transaction, Deposit txDeposit)
        {
            // Collects each program reached through core deposits so SyncKey and Trim run once per
            // deposit after all entries are placed; a program may appear more than once.
            List<ISyncSession2> programList = new List<ISyncSession2>(EmbeddedData.ReadInt32(39952));

            ITransactionRecord transactionState = transaction.Revision;

            // An unparsable consensus program throws before any program is created or changed.
            if (!ShortId.TryParse(transactionState.ConsensusProgram, out ShortId id8))
            {
                throw new IncidentException(ErrorCatalog.Get("VGUK37A3"), Array.Empty<string>());
            }
            foreach (ITransitionState coreTransaction in transaction.Transitions)
            {
                foreach (Deposit deposit in coreTransaction.Deposits)
                {
                    // The embedded flag chooses whether a missing denomination throws or is
                    // created.
                    ISyncSession2 programRevision = this.Find(deposit.Denomination, EmbeddedData.ReadInt32(39956) != 0);

                    SyncTransaction syncTransaction = new SyncTransaction(
                        id8.Key,
                        transactionState.Acidity,
                        transactionState.ConsensusTime.Ticks,
                        transactionState.ConsensusTicks,
                        new List<ITransitionCheckpoint>(), EmbeddedData.ReadInt32(39960), "IDENTITY");

                    // Enlist returns an existing entry with the same TransactionKey
                    // (ConsensusTicks) if one exists, so repeated deposits at one consensus point
                    // add records to a single entry and the new object is dropped.
                    programRevision.Enlist(syncTransaction).Add(
                        new TransitionRecord(
                            deposit.TransactionKey,
                            deposit.AccountKey,
                            EmbeddedData.ReadInt32(39964),
                            "IDENTITY"));

                    programList.Add(programRevision);
                }
            }

            // The transaction's own deposit is keyed only by ConsensusTicks, with revision,
            // acidity and ticks left at defaults.
            this.Find(txDeposit.Denomination, EmbeddedData.ReadInt32(39968) != 0).Enlist(
                new SyncTransaction(transaction.Revision.ConsensusTicks)).Add(new TransitionRecord(
                txDeposit.TransactionKey,
                txDeposit.AccountKey,
                EmbeddedData.ReadInt32(39972),
                "IDENTITY"));

            foreach (ISyncSession2 iSyncProgram in programList)
            {
                // SyncKey only moves forward: with SyncKey 100, ticks 150 gives 150, while ticks
                // 90 leaves 100.
                if (iSyncProgram.SyncKey < transaction.Revision.ConsensusTicks)
                    iSyncProgram.SyncKey = transaction.Revision.ConsensusTicks;

                iSyncProgram.Trim();
            }

            if (this.m_TrimHead is {})
            {
                if (this.m_TrimHead.SyncKey < transaction.Revision.ConsensusTicks)
                    this.m_TrimHead.SyncKey = transaction.Revision.ConsensusTicks;
            }

            programList.Clear();
            programList.TrimExcess();
        }

        public ITransactionRecord? Track(long programKey)
        {
            ITransactionRecord? chargerProgram;
            chargerProgram = UnsetTransactionRecord.Null;

            // The probe is compared by ProgramKey alone, so its second argument does not affect
            // the search.
            int programIndex = this.m_Programs.BinarySearch(new SyncProgram(programKey, EmbeddedData.ReadInt32(39976)));
            if (programIndex >= EmbeddedData.ReadInt32(39980))
                chargerProgram = this.m_Programs[programIndex].Checkpoint();

            return chargerProgram;
        }

        public ISyncSession2 Find(long programKey, bool failOnMissing = false)
        {
            ISyncSession2 program = new SyncProgram(programKey, EmbeddedData.ReadInt32(39984));

            int programIndex = this.m_Programs.BinarySearch(program);

            // BinarySearch gives the complement of the insertion index when the key is absent, so
            // ~programIndex keeps the list sorted.
            if (programIndex < EmbeddedData.ReadInt32(39988))
            {
                //did not exist, inserted
                if (failOnMissing)
                {
                    throw new IncidentException(ErrorCatalog.Get("V1EAS1Y3"), Array.Empty<string>());
                }

                this.m_Programs.Insert(~programIndex, program);

                if (this.m_TrimHead is null)
                {
                    if (programKey == EmbeddedData.ReadInt64(39992))
                        this.m_TrimHead = program;
                }
            }
            else
            {
                //it existed
                program = this.m_Programs[programIndex];
            }

            return program;
        }
    }
}
