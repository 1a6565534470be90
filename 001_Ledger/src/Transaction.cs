/*
 * Models a transaction as an ITransactionDefinition and converts between a definition and its
 * concrete form. Txn walks a definition's transitions and turns each one into a Block that carries
 * converted deposits and no fragments. It then builds a Revision and a TimeLimitRule from the
 * definition and wraps them all in a new Transaction. The Frag overloads work down the tree
 * instead. Each fragment's ShortId becomes a dictionary key, and the fragment's records are sliced
 * into InstructionBlock chunks sized by cap. Every value taken from a definition is read through a
 * helper call, never through this class's own properties.
 */
#nullable enable
using System;
using BelteRia.Identity;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BelteRia.Reference;
namespace Ledger
{
    public sealed class Transaction : ITransactionDefinition
    {
        /// <summary>
        /// Only readHash and linearId8 are assigned directly. The other five arguments are each
        /// passed with this to their own binder, and incidentId may be null.
        /// </summary>
        public Transaction(BelteRia.Reference.Acidity acidity, BelteRia.Acid.Interfaces.ITimeLimit timeLimit, ITransactionRecord revision, IEnumerable<ITransitionState> transitions, String? incidentId, Int32 readHash = 0, String linearId8 = "IDENTITY")
        {
            TransactionDefinitionAciditySetter.Invoke(this, acidity);
            TimeLimitBinder.Invoke(this, timeLimit);
            TransactionDefinitionRevisionSetter.Invoke(this, revision);
            TransactionDefinitionTransitionsSetter.Invoke(this, transitions);
            TransactionDefinitionIncidentIdSetter.Invoke(this, incidentId);
            this.readHash = readHash;
            this.linearId8 = linearId8;
        }
        private BelteRia.Reference.Acidity acidity;
        public BelteRia.Reference.Acidity Acidity
        {
        	get
        	{
        		return acidity;
        	}
        	set
        	{
        		acidity = value;
        	}
        }
        private BelteRia.Acid.Interfaces.ITimeLimit timeLimit;
        public BelteRia.Acid.Interfaces.ITimeLimit TimeLimit
        {
        	get
        	{
        		return timeLimit;
        	}
        	set
        	{
        		timeLimit = value;
        	}
        }
        private ITransactionRecord revision;
        public ITransactionRecord Revision
        {
        	get
        	{
        		return revision;
        	}
        	set
        	{
        		revision = value;
        	}
        }
        private IEnumerable<ITransitionState> transitions;
        public IEnumerable<ITransitionState> Transitions
        {
        	get
        	{
        		return transitions;
        	}
        	set
        	{
        		transitions = value;
        	}
        }
        private String? incidentId;
        public String? IncidentId
        {
        	get
        	{
        		return incidentId;
        	}
        	set
        	{
        		incidentId = value;
        	}
        }
        public static Int32 PcrHash
        {
        	get
        	{
        		return EmbeddedData.ReadInt32(40076);
        	}
        }
        private readonly Int32 readHash;
        public Int32 ReadHash
        {
        	get
        	{
        		return readHash;
        	}
        }
        private readonly String linearId8;
        public String LinearId8
        {
        	get
        	{
        		return linearId8;
        	}
        }
        private IncidentException? ex;
        public IncidentException? Ex
        {
        	get
        	{
        		return ex;
        	}
        	set
        	{
        		ex = value;
        	}
        }
        /// <summary>
        /// Builds a new Transaction from any definition. Nested objects are created fresh rather
        /// than shared, apart from whatever the helper calls return.
        /// </summary>
        public static Transaction Txn(ITransactionDefinition transaction)
        {
            // This collection becomes the Transitions of the result, in the order TransactionDefinitionTransitions
            // yields them.
            Collection<Block> transitions = new Collection<Block>();
            foreach (ITransitionState transition in TransactionDefinitionTransitions.Call(transaction))
            {
                Collection<ProgramRecord2> deposits = new Collection<ProgramRecord2>();
                // Each deposit is converted separately, so a transition with no deposits gives an
                // empty but non-null collection.
                foreach (Deposit deposit in DepositSource.Call(transition))
                {
                    deposits.Add(DepositConverter.Convert(deposit));
                }
                // Every Block starts with a new empty InstructionBlock collection and a
                // zero-length writeApi, so the source's fragments and byte data are not carried
                // over.
                transitions.Add(new Block(ContinuumConverter.Convert(TransitionStateContinuum.Call(transition)), new Collection<InstructionBlock>(), deposits, new Byte[0], EmbeddedData.ReadInt32(40080), TransitionStateLinearId8.Call(transition)));
            }
            // TransactionDefinitionRevision.Call(transaction) runs again for each of the six arguments instead
            // of once.
            Revision program = new Revision(NameExtractor.Call(TransactionDefinitionRevision.Call(transaction)), AcidityOf.Call(TransactionDefinitionRevision.Call(transaction)), TransactionRecordConsensusTime.Call(TransactionDefinitionRevision.Call(transaction)), TransactionRecordCounter.Call(TransactionDefinitionRevision.Call(transaction)), EmbeddedData.ReadInt32(40084), TransactionRecordLinearId8.Call(TransactionDefinitionRevision.Call(transaction)));
            // The time limit is rebuilt as a TimeLimitRule from two reads of
            // TransactionRootReader's result, with the linear id fixed to "IDENTITY".
            return new Transaction(TransactionDefinitionAcidity.Call(transaction), new TimeLimitRule(TimeLimitLimit.Call(TransactionRootReader.Call(transaction)), TimeLimitLimitation.Call(TransactionRootReader.Call(transaction)), EmbeddedData.ReadInt32(40088), "IDENTITY"), program, transitions, TransactionDefinitionIncidentId.Call(transaction), EmbeddedData.ReadInt32(40092), TransactionDefinitionLinearId8.Call(transaction));
        }
        /// <summary>
        /// Merges the pairs that TransitionFragments.Invoke yields for each transition into one dictionary.
        /// Empty input gives an empty dictionary.
        /// </summary>
        public static IDictionary<Int64, Collection<IProgramElement>> Frag(IEnumerable<ITransitionState> transitions, Int32 cap)
        {
            Dictionary<Int64, Collection<IProgramElement>> dict = new Dictionary<Int64, Collection<IProgramElement>>();
            foreach (ITransitionState transition in transitions)
            {
                foreach ((Int64 key, Collection<IProgramElement> chunks) in TransitionFragments.Invoke(TransitionStateFragments.Call(transition), cap))
                {
                    // Dictionary.Add throws ArgumentException if two pairs share a key, even when
                    // they come from different transitions. Nothing is merged.
                    dict.Add(key, chunks);
                }
            }
            return dict;
        }
        /// <summary>
        /// Keys each fragment by its parsed ShortId and stores the chunks FragmentChunker returns
        /// for it.
        /// </summary>
        internal static IDictionary<Int64, Collection<IProgramElement>> Frag(IEnumerable<IProgramElement> fragments, Int32 cap)
        {
            Dictionary<Int64, Collection<IProgramElement>> dict = new Dictionary<Int64, Collection<IProgramElement>>();
            foreach (IProgramElement frag in fragments)
            {
                // If the value from ProgramElementLinearId8 does not parse, the whole call fails at that
                // fragment. The dictionary built so far is discarded.
                if (!ShortId.TryParse(ProgramElementLinearId8.Call(frag), out ShortId key))
                {
                    ShortId error = IdentityFactory.From("KI5275O3");
                    String[] args = new string[EmbeddedData.ReadInt32(40096)];
                    // The unparsed value goes into the argument slot so the IncidentException can
                    // report it.
                    args[EmbeddedData.ReadInt32(40100)] = ProgramElementLinearId8.Call(frag);
                    throw new IncidentException(error, args);
                }
                // Two fragments with the same key make Dictionary.Add throw ArgumentException.
                dict.Add(key.Key, FragmentChunker.Invoke(frag,cap));
            }
            return dict;
        }
        /// <summary>
        /// Splits one fragment's records into InstructionBlocks of cap records each. The result
        /// always holds at least one block.
        /// </summary>
        internal static Collection<IProgramElement> Frag(IProgramElement fragment, Int32 cap)
        {
            // The cap is checked against an embedded threshold before any records are read.
            if (cap <= EmbeddedData.ReadInt32(40104))
            {
                throw new IncidentException(IdentityFactory.From("R7MEH58Q"), new String[0]);
            }
            // Taking a list copy means the later change to the fragment's records cannot alter the
            // input being sliced.
            List<IRecordHeader> buffer = new List<IRecordHeader>(ProgramElementInstructions.Call(fragment));
            Collection<IProgramElement> list = new Collection<IProgramElement>();
            // Integer division gives the number of full chunks. For example, 10 records with cap 4
            // give 2. A cap larger than the record count gives 0.
            Int32 count = buffer.Count / cap;
            if (count != 0)
            {
                IRecordHeader[] array = ArrayFactory.Create(buffer.Count);
                // The records are snapshotted into array before ProgramElementInstructionsSetter receives an empty
                // collection. The slices below read only from this snapshot.
                buffer.CopyTo(array, EmbeddedData.ReadInt32(40108));
                ProgramElementInstructionsSetter.Call(fragment, new Collection<IRecordHeader>());
                // The start and step of i come from embedded data, as do the other numeric
                // literals in this method.
                for (Int32 i = EmbeddedData.ReadInt32(40112); i < count; i += EmbeddedData.ReadInt32(40120))
                {
                    Int32 lower = i * cap;
                    // Range treats upper as exclusive. With cap 4 and i = 1, the chunk holds
                    // indices 4 to 7.
                    Int32 upper = lower + cap;
                    InstructionBlock a = new InstructionBlock(ProgramElementProgramKey.Call(fragment), ProgramElementElementKey.Call(fragment), new Collection<IRecordHeader>(), EmbeddedData.ReadInt32(40116), ProgramElementLinearId8.Call(fragment));
                    // GetSubArray copies the slice into a new array, so each block gets its own
                    // list, independent of array.
                    ProgramElementInstructionsSetter.Call(a, new List<IRecordHeader>(RuntimeHelpers.GetSubArray<IRecordHeader>(array, new Range(IndexConverter.From(lower), IndexConverter.From(upper)))));
                    list.Add(a);
                }
                // These are the records left over after the full chunks. For 10 records with cap
                // 4, remaining is 2.
                Int32 remaining = buffer.Count % cap;
                if (remaining > EmbeddedData.ReadInt32(40124))
                {
                    InstructionBlock a = new InstructionBlock(ProgramElementProgramKey.Call(fragment), ProgramElementElementKey.Call(fragment), new Collection<IRecordHeader>(), EmbeddedData.ReadInt32(40128), ProgramElementLinearId8.Call(fragment));
                    // The Index is built from remaining, and an embedded flag decides whether it
                    // counts from the end.
                    ProgramElementInstructionsSetter.Call(a, new List<IRecordHeader>(RuntimeHelpers.GetSubArray<IRecordHeader>(array, Range.StartAt(new Index(remaining, EmbeddedData.ReadInt32(40132) != 0)))));
                    list.Add(a);
                }
            }
            else
            {
                // With no full chunk, including an empty fragment, a single block is built from
                // the whole buffer and the fragment's records are left untouched.
                InstructionBlock a = new InstructionBlock(ProgramElementProgramKey.Call(fragment), ProgramElementElementKey.Call(fragment), new Collection<IRecordHeader>(), EmbeddedData.ReadInt32(40136), ProgramElementLinearId8.Call(fragment));
                ProgramElementInstructionsSetter.Call(a, buffer);
                list.Add(a);
            }
            return list;
        }
    }
}
