/*
 * Groups numerator descriptors under a range id; ProgramRecord keeps these as its ranges
 * collection.
 */
#nullable enable

namespace Ledger
{
	public sealed class Range2 : global::Ledger.INumeratorRange
	{
		private string rangeId;
		/// <summary>
		/// The Numerators setter stores the sequence as given without copying, so a lazy query
		/// assigned there runs again on each enumeration.
		/// </summary>
		private global::System.Collections.Generic.IEnumerable<global::Ledger.IRangeDescriptor> numerators;
		private readonly int readHash;
		private readonly string linearId8;

		public Range2(
			string rangeId,
			global::System.Collections.Generic.IEnumerable<global::Ledger.IRangeDescriptor> numerators,
			int readHash = default,
			string linearId8 = @"IDENTITY"
		)
		{
			
			global::Ledger.Range2RangeIdSetter.Invoke(this, rangeId);
			
			// The numerators argument goes with this to Range2NumeratorsSetter rather than straight into
			// the field.
			global::Ledger.Range2NumeratorsSetter.Invoke(this, numerators);
			
			this.readHash = readHash;
			
			this.linearId8 = linearId8;
		}

		public string RangeId
		{
			get
			{
				return this.rangeId;
			}

			set
			{
				this.rangeId = value;
			}
		}

		public global::System.Collections.Generic.IEnumerable<global::Ledger.IRangeDescriptor> Numerators
		{
			get
			{
				return this.numerators;
			}

			set
			{
				this.numerators = value;
			}
		}

		public static int TypeId
		{
			get
			{
				return global::Ledger.EmbeddedData.ReadInt32(12276);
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
