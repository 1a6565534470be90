/*
 * Pairs a program identifier with a transaction record and orders such pairs by the identifier's
 * Key, then by the revision's Counter.
 */
using System;
using BelteRia.Identity;

namespace Ledger
{
	internal sealed class ProgramRevision : IRevisionInfo, IComparable<IRevisionInfo?>
	{
		public ProgramRevision(ShortId programId, ITransactionRecord revision)
		{
			ProgramId = programId;
			Revision = revision;
		}

		public ShortId ProgramId { get; }

		public ITransactionRecord Revision { get; }

		public int CompareTo(object? obj)
		{
		// A null argument returns a fixed value read from embedded data, not a computed
		// comparison.
		if (obj is null)
		{
			return EmbeddedData.ReadInt32(16956);
		}

			if (obj is IRevisionInfo other)
			{
				return CompareTo(other);
			}

			throw new Exception("Argument must implement ITracked");
		}

		public int CompareTo(IRevisionInfo? other)
		{
		if (other is null)
		{
			return EmbeddedData.ReadInt32(16960);
		}

			int returnCompare;
			// Differing Keys decide alone; with equal Keys, counter 3 sorts before counter 5.
			if ((returnCompare = ProgramId.Key.CompareTo(other.ProgramId.Key)) is 0)
			{
				return Revision.Counter.CompareTo(other.Revision.Counter);
			}

			return returnCompare;
		}
	}

}
