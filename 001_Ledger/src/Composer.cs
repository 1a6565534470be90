/*
 * Describes program contracts, runs an operation across a set of cached intersections, and groups
 * contracts per program and track. ContractDescriptor holds a contract's identifiers, name,
 * namespace and field signatures; it sorts by Pcr and looks up a field by name. ComposedCursor
 * holds one operation batch. It hands that batch to each intersection's cursor before reading that
 * cursor's keys or values. The keys then go to the registry in a single Content call.
 * ContractBundle pairs a program id with its descriptors and a Track.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BelteRia.Identity;
using BelteRia.Model;
using BelteRia.Parsing;
using BelteRia.Reference;
using BelteRia.Bind.Hyper;

namespace Ledger
{
	/// <summary>
	/// Ordering depends only on Pcr, so two descriptors with different names but equal Pcr compare
	/// as equal.
	/// </summary>
	public sealed class ContractDescriptor : IProgramDescriptor, System.IComparable, System.IComparable<IProgramDescriptor>
	{
		string programId;
		string classId;
		string revisionId;
		int pcr;
		string name;
		string namespaceName;
		bool composite;
		System.Collections.ObjectModel.Collection<IFieldDescriptor4> signatures;
		readonly int readHash;
		readonly string linearId8;
		/// <summary>
		/// ReadHash and LinearId8 are fixed here because neither has a setter; all other values can
		/// be replaced later through properties.
		/// </summary>
		public ContractDescriptor(string programId, string classId, string revisionId, int pcr, string name, string namespaceName, bool composite, Collection<IFieldDescriptor4> signatures, int readHash = 0, string linearId8 = "IDENTITY") {
			ProgramId = programId;
			ClassId = classId;
			RevisionId = revisionId;
			Pcr = pcr;
			Name = name;
			Namespace = namespaceName;
			Composite = composite;
			Signatures = signatures;
			this.readHash = readHash;
			this.linearId8 = linearId8;
		}
		/// <summary>
		/// Builds a placeholder with empty identifiers and an empty, non-null signature collection,
		/// so Find works at once and returns null. Composite comes from embedded data rather than a
		/// parameter.
		/// </summary>
		public ContractDescriptor(int pcr) {
			linearId8 = "IDENTITY";
			ProgramId = "";
			ClassId = "";
			RevisionId = "";
			Pcr = pcr;
			Name = "";
			Namespace = "";
			Composite = EmbeddedData.ReadInt32(25016) != 0;
			Signatures = new Collection<IFieldDescriptor4>();
		}

		public string ProgramId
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

		public string ClassId
		{
			get
			{
				return classId;
			}
			set
			{
				classId = value;
			}
		}

		public string RevisionId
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

		public int Pcr
		{
			get
			{
				return pcr;
			}
			set
			{
				pcr = value;
			}
		}

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public string Namespace
		{
			get
			{
				return namespaceName;
			}
			set
			{
				namespaceName = value;
			}
		}

		public bool Composite
		{
			get
			{
				return composite;
			}
			set
			{
				composite = value;
			}
		}

		public System.Collections.ObjectModel.Collection<IFieldDescriptor4> Signatures
		{
			get
			{
				return signatures;
			}
			set
			{
				signatures = value;
			}
		}

		/// <summary>
		/// Static, so every descriptor reports the same value regardless of its own Pcr.
		/// </summary>
		public static int PcrHash
		{
			get
			{
				return EmbeddedData.ReadInt32(25008);
			}
		}

		public int ReadHash
		{
			get
			{
				return readHash;
			}
		}

		public string LinearId8
		{
			get
			{
				return linearId8;
			}
		}

		/// <summary>
		/// Linear scan in collection order using ordinal, case-sensitive equality. When names
		/// repeat, the first match wins; when nothing matches, the result is null.
		/// </summary>
		public IFieldDescriptor4? Find(string name)
		{
			foreach (IFieldDescriptor4 item in Signatures)
			{
				if (string.Equals(item.Name, name))
				{
					return item;
				}
			}
			return null;
		}

		public int CompareTo(object? value)
		{
			// A null argument also fails this cast, so CompareTo(null) throws instead of ordering
			// null first.
			IProgramDescriptor? left = value as IProgramDescriptor;
			if (left == null)
			{
				throw new ArgumentException("Argument must implement IContract");
			}
			return CompareTo(left);
		}

		public int CompareTo(IProgramDescriptor? other)
		{
			if (other != null)
			{
				// Example: Pcr 3 against Pcr 7 gives a negative result, and equal Pcr values give
				// zero.
				int current = Pcr;
				return current.CompareTo(other.Pcr);
			}
			return EmbeddedData.ReadInt32(25012);
		}
	}

	public sealed class ComposedCursor : CursorBase
	{
		readonly bool strict;
		IOperationBatch cursor;
		readonly IElementRegistry compose;
		readonly IEnumerable<CacheEntry> intersections;
		public ComposedCursor(IElementRegistry compose, IEnumerable<CacheEntry> intersections, bool strict) {
			this.compose = compose;
			this.intersections = intersections;
			this.strict = strict;
		}
		public IElementRegistry Compose => compose;
		public IEnumerable<CacheEntry> Intersections => intersections;
		/// <summary>
		/// The value must implement IRecord to pass the check. It is then stored as
		/// IOperationBatch, so a record that isn't also a batch fails with a cast exception.
		/// </summary>
		public void SetCursor<T>(T value)
		{
			if ((object?)value as IRecord == null)
			{
				throw new ApplicationException("Composer.Cursor(...) expects IRecord cursor");
			}
			cursor = (IOperationBatch)(object)value!;
		}
		public T GetCursor<T>()
		{
			// Returns whatever batch was last stored, which is null if SetCursor was never called.
			return (T)(object)cursor;
		}
		public bool Execute(OperationType operation)
		{
			try
			{
				ShortId id = ShortId.Empty;
				// A counter starts at an embedded value and advances by an embedded step for each
				// intersection. The registry id comes from the intersection being visited when the
				// counter is zero, and a later zero overwrites it.
				int index = EmbeddedData.ReadInt32(24988);
				Collection<KeyValuePair<ShortId, string>> collection = new Collection<KeyValuePair<ShortId, string>>();
				foreach (CacheEntry intersection in Intersections)
				{
					int current = index;
					index = current + EmbeddedData.ReadInt32(24992);
					if (current == 0)
					{
						id = intersection.CacheId;
					}
					intersection.Method.SetValue<IOperationBatch>(cursor);
					foreach (string item in intersection.Method.GetItemStrings(EmbeddedData.ReadInt32(24996) != 0))
					{
						// Each key is tagged with the Identity8 of the intersection that produced
						// it, so keys from different intersections stay apart in one list.
						collection.Add(new KeyValuePair<ShortId, string>(intersection.CacheId, item));
					}
				}
				// With no intersections, or no zero counter, Content still runs with
				// ShortId.Empty, and with no intersections the list is empty.
				Compose.Content(id, collection, strict, operation);
			}
			catch (Exception ex)
			{
				_ = ex.Message;
				// A bare throw rethrows with the original stack trace, so callers see the failing
				// intersection's frame.
				throw;
			}
			return EmbeddedData.ReadInt32(25000) != 0;
		}
		public IEnumerable<KeyValuePair<string, object>> GetProperties()
		{
			Collection<KeyValuePair<string, object>> collection = new Collection<KeyValuePair<string, object>>();
			try
			{
				foreach (CacheEntry intersection in Intersections)
				{
					intersection.Method.SetValue<IOperationBatch>(cursor);
					// Values are tagged with the signature Name, not Identity8. They are copied
					// into a collection eagerly, so errors surface here rather than during the
					// caller's enumeration.
					foreach (object item in intersection.Method.GetItems(EmbeddedData.ReadInt32(25004) != 0))
					{
						collection.Add(new KeyValuePair<string, object>(intersection.Canonical, item));
					}
				}
			}
			catch (Exception ex)
			{
				_ = ex.Message;
				throw;
			}
			return collection;
		}
	}

	/// <summary>
	/// ProgramId, Contracts and Track stay settable, while ReadHash and LinearId8 stay fixed after
	/// construction.
	/// </summary>
	public sealed class ContractBundle : IContractBinding
	{
		string programId;
		IEnumerable<IProgramDescriptor> contracts;
		Track track;
		readonly int readHash;
		readonly string linearId8;
		public ContractBundle(string programId, IEnumerable<IProgramDescriptor> contracts, Track track, int readHash = 0, string linearId8 = "IDENTITY") {
			ProgramId = programId;
			Contracts = contracts;
			Track = track;
			this.readHash = readHash;
			this.linearId8 = linearId8;
		}
		public string ProgramId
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

		public IEnumerable<IProgramDescriptor> Contracts
		{
			get
			{
				return contracts;
			}
			set
			{
				contracts = value;
			}
		}

		public Track Track
		{
			get
			{
				return track;
			}
			set
			{
				track = value;
			}
		}

		public static int PcrHash
		{
			get
			{
				return EmbeddedData.ReadInt32(25020);
			}
		}

		public int ReadHash
		{
			get
			{
				return readHash;
			}
		}

		public string LinearId8
		{
			get
			{
				return linearId8;
			}
		}
	}
}
