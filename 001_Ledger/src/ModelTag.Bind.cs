/*
 * Stores one model tag as a tag and value text pair. The constructor hands each part through its
 * own Ledger helper and sets the readonly readHash and linearId8 itself, defaulting them to 0 and
 * IDENTITY.
 */
#nullable enable

namespace Ledger
{
	public sealed class ModelTag : global::Ledger.ITagValue2
	{
		private string tag;
		private string value;
		private readonly int readHash;
		private readonly string linearId8;

		public ModelTag(
			string tag,
			string value,
			int readHash = default,
			string linearId8 = @"IDENTITY"
		)
		{
			
			global::Ledger.ModelTagTagSetter.Invoke(this, tag);
			
			global::Ledger.ModelTagValueSetter.Invoke(this, value);
			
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

		/// <summary>
		/// Read from EmbeddedData on each access; not cached.
		/// </summary>
		public static int TypeId
		{
			get
			{
				return global::Ledger.EmbeddedData.ReadInt32(12264);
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
