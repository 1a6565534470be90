/*
 * Pairs a program id with a revision id as an IRevisionRef, along with a read hash and a linear
 * id. The read hash and linear id are fixed at construction. The two ids go to ProgramStampProgramIdSetter
 * and ProgramStampRevisionIdSetter with the new instance, and they can still be changed later through their
 * setters.
 */
#nullable enable
using System;
namespace Ledger
{
    public sealed class ProgramStamp : IRevisionRef
    {
        public ProgramStamp(String programId, String revisionId, Int32 readHash = 0, String linearId8 = "IDENTITY")
        {
            ProgramStampProgramIdSetter.Invoke(this, programId);
            ProgramStampRevisionIdSetter.Invoke(this, revisionId);
            this.readHash = readHash;
            this.linearId8 = linearId8;
        }
        private String programId;
        public String ProgramId
        {
        	get
        	{
        		return programId;
        	}
        	set
        	{
        		programId = value;
        	}
        }
        private String revisionId;
        public String RevisionId
        {
        	get
        	{
        		return revisionId;
        	}
        	set
        	{
        		revisionId = value;
        	}
        }
        /// <summary>
        /// Nothing is cached per instance: each get reads the embedded data again. Every type here
        /// reads its own offset.
        /// </summary>
        public static Int32 PcrHash
        {
        	get
        	{
        		return EmbeddedData.ReadInt32(40072);
        	}
        }
        /// <summary>
        /// The field is readonly, so it keeps the constructor value, which defaults to 0, for the
        /// object's whole life.
        /// </summary>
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
