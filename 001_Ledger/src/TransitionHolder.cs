/*
 * Wraps a single ITransitionState as an ITransitionHolder. The transition goes to TransitionBinder
 * with the new instance. readHash and linearId8 are stored directly and keep their values, 0 and
 * "IDENTITY" by default, for the object's life.
 */
#nullable enable
using System;
namespace Ledger
{
    public sealed class TransitionHolder : ITransitionHolder
    {
        public TransitionHolder(ITransitionState transition, Int32 readHash = 0, String linearId8 = "IDENTITY")
        {
            TransitionBinder.Invoke(this, transition);
            this.readHash = readHash;
            this.linearId8 = linearId8;
        }
        private ITransitionState transition;
        public ITransitionState Transition
        {
        	get
        	{
        		return transition;
        	}
        	set
        	{
        		transition = value;
        	}
        }
        /// <summary>
        /// Static and reread from embedded data on each get, so every holder returns the same
        /// value.
        /// </summary>
        public static Int32 PcrHash
        {
        	get
        	{
        		return EmbeddedData.ReadInt32(40144);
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
    }
}
