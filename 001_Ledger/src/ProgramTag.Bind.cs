/*
 * Holds a program-level tag and value pair with the same shape as ModelTag, but it implements
 * IKeyValue, the element type of ProgramRecord's programTags collection.
 */
#nullable enable

namespace Ledger
{
	public sealed class ProgramTag : global::Ledger.IKeyValue
	{
		private string tag;
		private string value;
		private readonly int readHash;
		private readonly string linearId8;

		public ProgramTag(
			string tag,
			string value,
			int readHash = default,
			string linearId8 = @"IDENTITY"
		)
		{
			
			global::Ledger.ProgramTagTagSetter.Invoke(this, tag);
			
			global::Ledger.ProgramTagValueSetter.Invoke(this, value);
			
			this.readHash = readHash;
			
			this.linearId8 = linearId8;
		}

		public string Tag
		{
			get
			{
				return this.tag;
			}

			set
			{
				this.tag = value;
			}
		}

		public string Value
		{
			get
			{
				return this.value;
			}

			set
			{
				this.value = value;
			}
		}

		public static int TypeId
		{
			get
			{
				// Reads its own EmbeddedData offset, distinct from ModelTag's, on each access.
				return global::Ledger.EmbeddedData.ReadInt32(12272);
			}
		}

		public int ReadHash
		{
			get
			{
				return this.readHash;
			}
		}

		public string LinearId8
		{
			get
			{
				return this.linearId8;
			}
		}
	}
}
