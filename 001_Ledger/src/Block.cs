/*
 * Holds one transition's state as an ITransitionState: a continuum, its fragments, its deposits
 * and a writeApi byte array. It also holds a read hash and a linear id that cannot change after
 * construction. Txn creates these with an empty fragment collection and a zero-length writeApi.
 */
#nullable enable
using System;
using System.Collections.Generic;
namespace Ledger
{
    public sealed class Block : ITransitionState
    {
        /// <summary>
        /// Each of the four state arguments is passed with this to its own binder. Only readHash
        /// and linearId8 are assigned directly.
        /// </summary>
        public Block(BelteRia.Acid.Interfaces.IContinuum continuum, IEnumerable<IProgramElement> fragments, IEnumerable<Deposit> deposits, Byte[] writeApi, Int32 readHash = 0, String linearId8 = "IDENTITY")
        {
            BlockContinuumSetter.Invoke(this, continuum);
            FragmentsBinder.Invoke(this, fragments);
            BlockDepositsSetter.Invoke(this, deposits);
            BlockWriteApiSetter.Invoke(this, writeApi);
            this.readHash = readHash;
            this.linearId8 = linearId8;
        }
        private BelteRia.Acid.Interfaces.IContinuum continuum;
        public BelteRia.Acid.Interfaces.IContinuum Continuum
        {
        	get
        	{
        		return continuum;
        	}
        	set
        	{
        		continuum = value;
        	}
        }
        private IEnumerable<IProgramElement> fragments;
        public IEnumerable<IProgramElement> Fragments
        {
        	get
        	{
        		return fragments;
        	}
        	set
        	{
        		fragments = value;
        	}
        }
        private IEnumerable<Deposit> deposits;
        public IEnumerable<Deposit> Deposits
        {
        	get
        	{
        		return deposits;
        	}
        	set
        	{
        		deposits = value;
        	}
        }
        /// <summary>
        /// The array is returned and replaced by reference, so callers that change its bytes change
        /// this Block's data.
        /// </summary>
        private Byte[] writeApi;
        public Byte[] WriteApi
        {
        	get
        	{
        		return writeApi;
        	}
        	set
        	{
        		writeApi = value;
        	}
        }
        /// <summary>
        /// Static and reread on each get, so every Block reports the same value.
        /// </summary>
        public static Int32 PcrHash
        {
        	get
        	{
        		return EmbeddedData.ReadInt32(40140);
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
        /// <summary>
        /// Settable after construction, while readHash and linearId8 are not.
        /// </summary>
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
    }
}
