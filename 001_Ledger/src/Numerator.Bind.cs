/*
 * Describes one numerator in a range: an integer key, formal and friendly names, and an optional
 * dictionary. The constructor passes each argument through its own Ledger helper and stores
 * readHash and linearId8 directly.
 */
#nullable enable

namespace Ledger
{
	public sealed class Numerator : global::Ledger.IRangeDescriptor
	{
		private int rangeKey;
		private string formal;
		private string friendly;
		/// <summary>
		/// The only nullable field here, so readers of Dictionary must handle null.
		/// </summary>
		private string? dictionary;
		private readonly int readHash;
		private readonly string linearId8;

		public Numerator(
			int rangeKey,
			string formal,
			string friendly,
			string? dictionary,
			int readHash = default,
			string linearId8 = @"IDENTITY"
		)
		{
			
			global::Ledger.RangeKeySetter.Invoke(this, rangeKey);
			
			global::Ledger.NumeratorFormalSetter.Invoke(this, formal);
			
			global::Ledger.NumeratorFriendlySetter.Invoke(this, friendly);
			
			// The signature accepts a null dictionary and passes it on to DictionarySetter as is.
			global::Ledger.DictionarySetter.Invoke(this, dictionary);
			
			this.readHash = readHash;
			
			this.linearId8 = linearId8;
		}

		public int RangeKey
		{
			get
			{
				return this.rangeKey;
			}

			set
			{
				this.rangeKey = value;
			}
		}

		public string Formal
		{
			get
			{
				return this.formal;
			}

			set
			{
				this.formal = value;
			}
		}

		public string Friendly
		{
			get
			{
				return this.friendly;
			}

			set
			{
				this.friendly = value;
			}
		}

		public string? Dictionary
		{
			get
			{
				return this.dictionary;
			}

			set
			{
				this.dictionary = value;
			}
		}

		public static int TypeId
		{
			get
			{
				return global::Ledger.EmbeddedData.ReadInt32(12268);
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
