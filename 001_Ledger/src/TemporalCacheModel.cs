/*
 * Builds an in-memory graph of one program's model metadata by walking stored rows in a fixed
 * chain. Attach calls Hydrate, which reads the model rows and then calls LoadPrincipals once per
 * model row. LoadPrincipals turns each element row into a graph node through LoadElement;
 * LoadElement pulls the node's attributes through LoadAttributes and LoadAttribute. Nodes may also
 * get their associates through LoadAssociates, which can call LoadAssociations and load owner
 * nodes on demand. LinkInverses then adds the back references, and AddEntry keeps the results
 * sorted. Every reader checks the exact set of fields returned and throws on a missing, extra or
 * unparsable one, and all reads use a snapshot at the Revision this instance was built with.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using BelteRia.Identity;
using BelteRia.Reference;

namespace Ledger;

/// <summary>
/// Instances order by TransactionId.Key alone, so two models for the same transaction compare equal
/// whatever entries they hold.
/// </summary>
public sealed class TemporalCacheModel : IProgramEntry, IComparable, IComparable<IProgramEntry>
{
	private static string ModelId;
	private static string MetaBase_Model_LinearId8;
	private static string MetaBase_Model_ModelSid;
	private static string MetaBase_Model_Ordinal;
	private static string MetaBase_Model_Protocol;
	private static string MetaBase_Model_Namespace;
	private static string MetaBase_Element_Ordinal;
	private static string MetaBase_Element_Formal;
	private static string MetaBase_Element_Partial;
	private static string MetaBase_Element_Principal;
	private static string MetaBase_Element_Domain;
	private static string MetaBase_Element_Namespace;
	private static string MetaBase_Element_Composite;
	/// <summary>
	/// Only the two-argument constructor sets Program and _revision; an instance made from a bare
	/// transaction id carries only the identity used by CompareTo.
	/// </summary>
	private readonly IProgramCatalog2 Program;
	private int _ordinal;
	private Protocol _protocol;
	private string _namespace;
	private readonly ITransactionRecord _revision;
	private readonly ShortId _transactionId;
	/// <summary>
	/// Highest owner revision seen across every attribute row read by LoadAttributes; it starts at
	/// 0 and only grows, never resetting between principals or model rows.
	/// </summary>
	private long _revised;
	/// <summary>
	/// Kept in ascending order by AddEntry, which is what lets Lookup and AddEntry use BinarySearch
	/// instead of a linear scan.
	/// </summary>
	private readonly List<IDocumentIndex> ElementList = new List<IDocumentIndex>();
	/// <summary>
	/// Owner nodes that LoadAssociates had to load on demand; LoadPrincipals reads them after each
	/// named principal and turns them into entries, and clears this collection before each new
	/// batch so nodes from one principal are not reprocessed under another.
	/// </summary>
	private readonly ICollection<IGraphNode> _discoveredNodes = new Collection<IGraphNode>();
	private readonly ShortId HydrateProgramId = new ShortId("DISCOVER");

	public TemporalCacheModel(ShortId transactionId) 
	{
		_transactionId = transactionId;
	}

	public TemporalCacheModel(IProgramCatalog2 program, ITransactionRecord program_revision) 
	{
		Program = program;
		_revision = program_revision;
		// The transaction id is derived from the revision record, so both constructors yield an id
		// that CompareTo can use.
		_transactionId = (ShortId)NameExtractor.Get(program_revision);
	}

	public IProgramCatalog2 ProgramCache => Program;
	public IEnumerable<IDocumentIndex> Entries => ElementList;
	public int Weight => ElementList.Count;
	public int Ordinal {
		get => _ordinal;
		private set => _ordinal = value;
	}
	public Protocol Protocol {
		get => _protocol;
		private set => _protocol = value;
	}
	public string Namespace {
		get => _namespace;
		private set => _namespace = value;
	}
	public ITransactionRecord Revision => _revision;
	public ShortId TransactionId => _transactionId;
	/// <summary>
	/// Wraps the element in a PrincipalCache probe so BinarySearch compares it exactly as AddEntry
	/// compared the stored entries; returns null when no entry compares equal.
	/// </summary>
	public IDocumentIndex? Lookup(IElement element)
	{
		PrincipalCache entry = new PrincipalCache(element);
		int i = ElementList.BinarySearch(entry);
		if (i >= 0)
			return ElementList[i];

		return null;
	}

	/// <summary>
	/// The only public way to load. Nothing clears ElementList, so a second call appends to the
	/// existing entries, and any new entry that compares equal to one already held makes AddEntry
	/// throw.
	/// </summary>
	public void Attach(ShortId programId)
	{
		Hydrate(programId);
	}

	/// <summary>
	/// Builds a new collection on every call, one contract per entry, in the sorted order of
	/// ElementList.
	/// </summary>
	public Collection<IProgramDescriptor> GetLinks()
	{
		Collection<IProgramDescriptor> elements = new Collection<IProgramDescriptor>();
			
		foreach (IDocumentIndex element in ElementList)
		{
			elements.Add(DocumentIndexElementCache.Get(element).GetContract());
		}

		return elements;
	}

	public long Revised {
		get => _revised;
		private set => _revised = value;
	}

	/// <summary>
	/// A null argument returns 1, so nulls sort before every instance; any object that is not an
	/// IProgramEntry is rejected with ArgumentException.
	/// </summary>
	public int CompareTo(object? value)
	{
		if (value == null)
			return 1;
			
		IProgramEntry? temporal = value as IProgramEntry;
			
		if (temporal == null)
			throw new ArgumentException("Argument must implement ITemporalCache");
			
		return CompareTo(temporal);
	}

	/// <summary>
	/// Ordering rests only on the transaction key, for example an instance whose key is lower sorts
	/// first; a null other counts as smaller.
	/// </summary>
	public int CompareTo(IProgramEntry? other)
	{
		if (other != null)
			return TransactionId.Key.CompareTo(other.TransactionId.Key);

		return 1;
	}

	/// <summary>
	/// Reads the model rows for one program, stores their ordinal, protocol and namespace on this
	/// instance, and hands each model id to LoadPrincipals.
	/// </summary>
	private void Hydrate(ShortId programId)
	{
		bool caseSensitive = ProgramCatalog2Appliance.Get(ProgramCache).IsReadOnly();
		if (programId == ProgramCatalog2Appliance.Get(ProgramCache).GetIdentity()) 
			programId = HydrateProgramId;
			
		// A catalog that is not case sensitive stores field names upper-cased, so the requested
		// names are upper-cased to match.
		string[] fields = caseSensitive
			? new[] { "SyleBex.MetaBase.Model.LinearId8", "SyleBex.MetaBase.Model.Ordinal", "SyleBex.MetaBase.Model.Protocol", "SyleBex.MetaBase.Model.Namespace" }
			: new[] { "SyleBex.MetaBase.Model.LinearId8".ToUpper(), "SyleBex.MetaBase.Model.Ordinal".ToUpper(), "SyleBex.MetaBase.Model.Protocol".ToUpper(), "SyleBex.MetaBase.Model.Namespace".ToUpper() };
		WhereCondition[] conditions =
		{
			new WhereCondition((Union)EmbeddedData.ReadInt32(34204), "1447S7K6", "X2U05X6B", (Equate)EmbeddedData.ReadInt32(34208), new[] { programId.ToString(CultureInfo.InvariantCulture) }, EmbeddedData.ReadInt32(34220), "IDENTITY")
		};
		// One cursor is built for the requested fields and then repositioned onto each record in
		// turn, rather than one query per record.
		ComposedCursor cursor = QueryBuilder.BuildQuery(ProgramCatalog2Appliance.Get(ProgramCache), ProgramCatalog2Appliance.Get(ProgramCache).GetIdentity(), fields);
		// Records are resolved at a snapshot taken at this instance's Revision, so rows written
		// after that revision are not seen.
		ICollection<IQuotaRecord> map = CriteriaResolver.ResolveRecords(ProgramCatalog2Appliance.Get(ProgramCache), (ShortId)"1447S7K6", ProgramCatalog2Appliance.Get(ProgramCache).Schedule(EmbeddedData.ReadInt32(34224), TransactionRecordCounter.Get(Revision), TransactionRecordCounter.Get(Revision), EmbeddedData.ReadInt32(34228) != 0), conditions);
			
		// A program with no model row is an error here, unlike LoadAssociates, which treats zero
		// rows as a node with no associates.
		if (map.Count == 0)
			throw new Exception($"TemporalCache Model programId '{programId}' returned zero occurrences.");
		// Ordinal, Protocol and Namespace are overwritten for each row, so when several model rows
		// come back, the values of the last row remain while principals from all rows accumulate.
		foreach (IQuotaRecord mapX in map)
		{
			cursor.SetCursor<IOperationBatch>(QuotaRecordRecord.Get(mapX));
			List<KeyValuePair<string, object>> keys = new List<KeyValuePair<string, object>>(cursor.GetProperties());
			// The row must carry exactly the four requested fields; any other count is rejected
			// before parsing.
			if (keys.Count != 4)
				throw new Exception($"TemporalCache Model expects four intersects when {keys.Count} returned.");
			string? element = string.Empty;
			int keyMatches = 0;
				
			foreach ((string key, object value) in keys)
			{
				switch (key)
				{
					case "SyleBex.MetaBase.Model.LinearId8":
						element = value.ToString();
						keyMatches += 1;
						continue;
					case "SyleBex.MetaBase.Model.Ordinal":
						Ordinal = Convert.ToInt32(value);
						keyMatches += 1;
						continue;
					case "SyleBex.MetaBase.Model.Protocol":
						string dSgGA = value.ToString();
							
						// Enum.TryParse accepts a numeric string such as "99" even when no member
						// has that value, so Enum.IsDefined is needed to reject such numbers.
						if (!Enum.TryParse(dSgGA, out Protocol dgbEN) || !Enum.IsDefined(typeof(Protocol), dgbEN))
						{
							throw new ArgumentException("Protocol value '" + dSgGA + "' does not translate to a Protocol");
						}
							
						Protocol = dgbEN;
						keyMatches += 1;
						continue;
					case "SyleBex.MetaBase.Model.Namespace":
						Namespace = value.ToString();
						keyMatches += 1;
						continue;
					default:
						throw new Exception("TemporalCache Model Intersect.Key not recognized: " + key);
				}
			}

			if (keyMatches != 4)
				throw new Exception($"TemporalCache Model coverage expects four when {keyMatches} occurred");
			// ToString may return null for a value, and a null model id cannot be used as a query
			// filter, so it is reported before loading principals.
			if (element == null)
				throw new IncidentException((ShortId)"UK8RR0H9", Array.Empty<string>());

			LoadPrincipals(element, caseSensitive);
		}
	}

	/// <summary>
	/// Loads the principals of one model in two phases. First, element rows matching the model id
	/// and an affiliate filter become named principals, together with the owner nodes their
	/// associates pulled in. Then the remaining element rows of the model become unnamed
	/// principals, narrowed by the ids collected so far when the first phase found anything.
	/// </summary>
	private void LoadPrincipals(string modelId, bool caseSensitive)
	{
		string[] fields = caseSensitive
			? new[] { "SyleBex.MetaBase.Element.LinearId8", "SyleBex.MetaBase.Element.Affiliate" }
			: new[] { "SyleBex.MetaBase.Element.LinearId8".ToUpper(), "SyleBex.MetaBase.Element.Affiliate".ToUpper() };
		WhereCondition[] conditions =
		{
			new WhereCondition((Union)EmbeddedData.ReadInt32(34316), "68I17P9T", "PE6D2N33", (Equate)EmbeddedData.ReadInt32(34320), new[] { modelId }, EmbeddedData.ReadInt32(34332), "IDENTITY"),
			new WhereCondition((Union)EmbeddedData.ReadInt32(34340), "68I17P9T", "H341F8HN", (Equate)EmbeddedData.ReadInt32(34344), new[] { ((byte)EmbeddedData.ReadInt32(34356)).ToString() }, EmbeddedData.ReadInt32(34360), "IDENTITY")
		};
		// Cleared so that only owners discovered for the principal about to be loaded are merged
		// below.
		_discoveredNodes.Clear();
		ComposedCursor cursor = QueryBuilder.BuildQuery(ProgramCatalog2Appliance.Get(ProgramCache), ProgramCatalog2Appliance.Get(ProgramCache).GetIdentity(), fields);
		ICollection<IQuotaRecord> map = CriteriaResolver.ResolveRecords(ProgramCatalog2Appliance.Get(ProgramCache), (ShortId)"68I17P9T", ProgramCatalog2Appliance.Get(ProgramCache).Schedule(EmbeddedData.ReadInt32(34364), TransactionRecordCounter.Get(Revision), TransactionRecordCounter.Get(Revision), EmbeddedData.ReadInt32(34368) != 0), conditions);

		// When the first query finds nothing, the else branch runs the unnamed phase filtered by
		// model id alone.
		if (map.Count > 0)
		{
			foreach (IQuotaRecord mapX in map)
			{
				cursor.SetCursor<IOperationBatch>(QuotaRecordRecord.Get(mapX));
				var keys = new List<KeyValuePair<string, object>>(cursor.GetProperties());
				if (keys.Count != 2)
					throw new Exception($"TemporalCache Named Principal expects two intersects when {keys.Count} returned.");
				// The defaults apply only until the loop below overwrites them, and the loop
				// throws unless both fields are present.
				ShortId elementId = ShortId.Empty;
				Affiliate affiliate = (Affiliate)EmbeddedData.ReadInt32(34388);
				int keyMatches = 0;

				foreach ((string key, object value) in keys)
				{
					switch (key)
					{
						case "SyleBex.MetaBase.Element.LinearId8":
							string idValue = value.ToString();
							// The identity must parse as a ShortId because it keys the node; an
							// unparsable value stops the whole load.
							if (!ShortId.TryParse(idValue, out elementId))
								throw new Exception("TemporalCache Principal elementId '" + idValue + "' does not translate to an Id8");
							keyMatches += 1;
							continue;
						case "SyleBex.MetaBase.Element.Affiliate":
							string affiliateValue = value.ToString();
							if (!Enum.TryParse(affiliateValue, out affiliate) || !Enum.IsDefined(typeof(Affiliate), affiliate))
								throw new Exception("TemporalCache Principal Affiliate '" + affiliateValue + "' does not translate to an Affiliate");
							keyMatches += 1;
							continue;
						default:
							throw new Exception("TemporalCache Named Principal Key not recognized: " + key);
					}
				}

				if (keyMatches != 2)
					throw new Exception($"TemporalCache Named Principal coverage expects two when {keyMatches} occurred");

				// Fresh maps per principal keep nodes and references gathered for one principal
				// out of the next one's graph.
				var nodes = new Dictionary<string, IGraphNode>();
				var references = new Dictionary<string, IReferenceInfo?>();
				var hydrated = new Collection<ShortId>();
				_discoveredNodes.Clear();
				// The named flag is true only when the row's affiliate equals a value read from
				// embedded data; whether LoadElement also loads associates depends on another
				// embedded flag.
				IGraphNode node = LoadElement(nodes, references, (string)elementId, (byte)affiliate == EmbeddedData.ReadInt32(34416), caseSensitive, EmbeddedData.ReadInt32(34420) != 0);
				// The hydrated list starts empty, so LoadAssociates may follow every associate of
				// this principal.
				LoadAssociates(nodes, node, caseSensitive, EmbeddedData.ReadInt32(34424) != 0, hydrated);
				PrincipalCache principal = new PrincipalCache(this, node);
				// Inverse links are attached before Refresh and AddEntry, so the entry is inserted
				// into ElementList with its back references in place.
				LinkInverses(DocumentIndexElementCache.Get(principal));
				principal.Refresh();
				AddEntry(principal);

				// Folds duplicate discovered nodes by identity. For example, two nodes with id X
				// whose references are {a} and {a,b} leave a single kept node holding {a,b}. A
				// node for which GraphNodeProxy is true is never kept, although a later node
				// with the same id may be.
				var merged = new Dictionary<ShortId, IGraphNode>();
				foreach (IGraphNode found in _discoveredNodes)
				{
					if (merged.ContainsKey(NodeIdentity.Get(found)))
					{
						foreach (IReferenceInfo reference in NodeReferences.Get(found))
						{
							if (!NodeReferences.Get(merged[NodeIdentity.Get(found)]).Contains(reference))
								NodeReferences.Get(merged[NodeIdentity.Get(found)]).Add(reference);
						}

						foreach (var pair in GraphNodeInward.Get(found))
						{
							if (!GraphNodeInward.Get(merged[NodeIdentity.Get(found)]).ContainsKey(pair.Key))
								((ICollection<KeyValuePair<string, IReferenceInfo?>>)GraphNodeInward.Get(merged[NodeIdentity.Get(found)])).Add(pair);
						}

						foreach (IReferenceInfo reference in GraphNodeInbound.Get(found))
						{
							if (!GraphNodeInbound.Get(merged[NodeIdentity.Get(found)]).Contains(reference))
								GraphNodeInbound.Get(merged[NodeIdentity.Get(found)]).Add(reference);
						}

						continue;
					}

					if (!GraphNodeProxy.Get(found))
						merged.Add(NodeIdentity.Get(found), found);
				}

				// Recording the principal's id makes the non-composite associate walk below skip
				// rows whose owner is that principal, so owners are not loaded twice.
				hydrated.Add(NodeIdentity.Get(node));
				// Each distinct discovered owner becomes its own principal. Its associates are
				// reloaded and linked only when the discovered node already had outgoing
				// references.
				foreach (IGraphNode pending in merged.Values)
				{
					// Cleared because the LoadElement and LoadAssociates calls below append newly
					// discovered owners that this loop does not process.
					_discoveredNodes.Clear();
					references = new Dictionary<string, IReferenceInfo?>();
					// A copy of the principal's nodes is used so that nodes added while loading
					// this owner do not leak into the next one.
					var pendingNodes = new Dictionary<string, IGraphNode>(nodes);
					node = LoadElement(pendingNodes, references, (string)NodeIdentity.Get(pending), EmbeddedData.ReadInt32(34428) != 0, caseSensitive, EmbeddedData.ReadInt32(34432) != 0);
					if (NodeReferences.Get(pending).Count > 0)
					{
						LoadAssociates(pendingNodes, node, caseSensitive, EmbeddedData.ReadInt32(34440) != 0, hydrated);
						LinkInverses(node);
					}

					principal = new PrincipalCache(this, node);
					principal.Refresh();
					AddEntry(principal);
					hydrated.Add(NodeIdentity.Get(pending));
				}
			}

			// Snapshot of the identity of every entry held so far, including entries from earlier
			// model rows, which serves as the filter for the unnamed query.
			string[] principalIds = new string[ElementList.Count];
			for (int i = 0; i < ElementList.Count; i++)
			{
				principalIds[i] = (string)NodeIdentity.Get(DocumentIndexElementCache.Get(ElementList[i]));
			}

			// The second condition compares the element identity against the collected ids, using
			// a comparison read from embedded data.
			WhereCondition[] unnamedConditions =
			{
				new WhereCondition((Union)EmbeddedData.ReadInt32(34460), "68I17P9T", "PE6D2N33", (Equate)EmbeddedData.ReadInt32(34464), new[] { modelId }, EmbeddedData.ReadInt32(34476), "IDENTITY"),
				new WhereCondition((Union)EmbeddedData.ReadInt32(34484), "68I17P9T", "N53LM184", (Equate)EmbeddedData.ReadInt32(34488), principalIds, EmbeddedData.ReadInt32(34492), "IDENTITY")
			};
			map = CriteriaResolver.ResolveRecords(ProgramCatalog2Appliance.Get(ProgramCache), (ShortId)"68I17P9T", ProgramCatalog2Appliance.Get(ProgramCache).Schedule(EmbeddedData.ReadInt32(34496), TransactionRecordCounter.Get(Revision), TransactionRecordCounter.Get(Revision), EmbeddedData.ReadInt32(34500) != 0), unnamedConditions);
			foreach (IQuotaRecord mapX in map)
			{
				cursor.SetCursor<IOperationBatch>(QuotaRecordRecord.Get(mapX));
				var keys = new List<KeyValuePair<string, object>>(cursor.GetProperties());
				if (keys.Count != 2)
					throw new Exception($"TemporalCache Unnamed Principal expects two intersects when {keys.Count} returned.");
				string elementId = string.Empty;
				Affiliate affiliate = (Affiliate)EmbeddedData.ReadInt32(34516);
				int keyMatches = 0;

				foreach ((string key, object value) in keys)
				{
					switch (key)
					{
						case "SyleBex.MetaBase.Element.LinearId8":
							elementId = value.ToString();
							keyMatches += 1;
							continue;
						case "SyleBex.MetaBase.Element.Affiliate":
							string affiliateValue = value.ToString();
							if (!Enum.TryParse(affiliateValue, out affiliate) || !Enum.IsDefined(typeof(Affiliate), affiliate))
								throw new Exception("TemporalCache Principal Affiliate '" + affiliateValue + "' does not translate to an Affiliate");
							keyMatches += 1;
							continue;
						default:
							throw new Exception("TemporalCache Unnamed Principal Key not recognized: " + key);
					}
				}

				if (keyMatches != 2)
					throw new Exception($"TemporalCache Unnamed Principal coverage expects two when {keyMatches} occurred");

				// Rows whose affiliate byte equals a value read from embedded data are skipped;
				// every other row becomes an unnamed principal.
				if ((byte)affiliate != EmbeddedData.ReadInt32(34544))
				{
					var unnamedNodes = new Dictionary<string, IGraphNode>();
					var unnamedReferences = new Dictionary<string, IReferenceInfo?>();
					// Unnamed principals get fresh node and reference maps and no hydrated list,
					// so their associates are loaded only if LoadElement's embedded flag asks for
					// it.
					PrincipalCache unnamed = new PrincipalCache(this, LoadElement(unnamedNodes, unnamedReferences, elementId, EmbeddedData.ReadInt32(34548) != 0, caseSensitive, EmbeddedData.ReadInt32(34552) != 0));
					LinkInverses(DocumentIndexElementCache.Get(unnamed));
					unnamed.Refresh();
					AddEntry(unnamed);
				}
			}
		}
		else
		{
			// With no rows from the first query, there are no ids to filter by, so every element
			// row of the model is a candidate.
			WhereCondition[] unnamedConditions =
			{
				new WhereCondition((Union)EmbeddedData.ReadInt32(34564), "68I17P9T", "PE6D2N33", (Equate)EmbeddedData.ReadInt32(34568), new[] { modelId }, EmbeddedData.ReadInt32(34580), "IDENTITY")
			};
			map = CriteriaResolver.ResolveRecords(ProgramCatalog2Appliance.Get(ProgramCache), (ShortId)"68I17P9T", ProgramCatalog2Appliance.Get(ProgramCache).Schedule(EmbeddedData.ReadInt32(34584), TransactionRecordCounter.Get(Revision), TransactionRecordCounter.Get(Revision), EmbeddedData.ReadInt32(34588) != 0), unnamedConditions);
			foreach (IQuotaRecord mapX in map)
			{
				cursor.SetCursor<IOperationBatch>(QuotaRecordRecord.Get(mapX));
				var keys = new List<KeyValuePair<string, object>>(cursor.GetProperties());
				if (keys.Count != 2)
					throw new Exception($"TemporalCache Unnamed Principal expects two intersects when {keys.Count} returned.");
				string elementId = string.Empty;
				Affiliate affiliate = (Affiliate)EmbeddedData.ReadInt32(34604);
				int keyMatches = 0;

				foreach ((string key, object value) in keys)
				{
					switch (key)
					{
						case "SyleBex.MetaBase.Element.LinearId8":
							elementId = value.ToString();
							keyMatches += 1;
							continue;
						case "SyleBex.MetaBase.Element.Affiliate":
							string affiliateValue = value.ToString();
							if (!Enum.TryParse(affiliateValue, out affiliate) || !Enum.IsDefined(typeof(Affiliate), affiliate))
								throw new Exception("TemporalCache Principal Affiliate '" + affiliateValue + "' does not translate to an Affiliate");
							keyMatches += 1;
							continue;
						default:
							throw new Exception("TemporalCache Unnamed Principal Key not recognized: " + key);
					}
				}

				if (keyMatches != 2)
					throw new Exception($"TemporalCache Unnamed Principal coverage expects two when {keyMatches} occurred");

				if ((byte)affiliate != EmbeddedData.ReadInt32(34632))
				{
					var unnamedNodes = new Dictionary<string, IGraphNode>();
					var unnamedReferences = new Dictionary<string, IReferenceInfo?>();
					PrincipalCache unnamed = new PrincipalCache(this, LoadElement(unnamedNodes, unnamedReferences, elementId, EmbeddedData.ReadInt32(34636) != 0, caseSensitive, EmbeddedData.ReadInt32(34640) != 0));
					LinkInverses(DocumentIndexElementCache.Get(unnamed));
					unnamed.Refresh();
					AddEntry(unnamed);
				}
			}
		}
	}

	/// <summary>
	/// Reads exactly one element row, resolves its namespace through the catalog, loads all its
	/// attributes, and returns a TypeDescriptor. The references map is handed straight to the
	/// descriptor, so callers that pass an existing node's map share it. Associates are loaded only
	/// when loadAssociates is set, and then with an empty hydrated list.
	/// </summary>
	private IGraphNode LoadElement(IDictionary<string, IGraphNode> nodes, IDictionary<string, IReferenceInfo?> references, string element, bool named, bool caseSensitive, bool loadAssociates)
	{
		string[] fields = caseSensitive
			? new[] { "SyleBex.MetaBase.Element.Ordinal", "SyleBex.MetaBase.Element.Affiliate", "SyleBex.MetaBase.Element.Namespace", "SyleBex.MetaBase.Element.Formal", "SyleBex.MetaBase.Element.Partial" }
			: new[] { "SyleBex.MetaBase.Element.Ordinal".ToUpper(), "SyleBex.MetaBase.Element.Affiliate".ToUpper(), "SyleBex.MetaBase.Element.Namespace".ToUpper(), "SyleBex.MetaBase.Element.Formal".ToUpper(), "SyleBex.MetaBase.Element.Partial".ToUpper() };
		WhereCondition[] conditions =
		{
			new WhereCondition((Union)EmbeddedData.ReadInt32(34700), "68I17P9T", "N53LM184", (Equate)EmbeddedData.ReadInt32(34704), new[] { element }, EmbeddedData.ReadInt32(34716), "IDENTITY")
		};
			
		// The resolver's result must be a List so it can be indexed; any other collection type
		// raises an IncidentException.
		List<IQuotaRecord> map = CriteriaResolver.ResolveRecords(ProgramCatalog2Appliance.Get(ProgramCache), (ShortId)"68I17P9T", ProgramCatalog2Appliance.Get(ProgramCache).Schedule(EmbeddedData.ReadInt32(34720), TransactionRecordCounter.Get(Revision), TransactionRecordCounter.Get(Revision), EmbeddedData.ReadInt32(34724) != 0), conditions) as List<IQuotaRecord> ??
		                           throw new IncidentException((ShortId)"DI05A93D", Array.Empty<string>());
			
		// Zero rows and duplicate rows are both rejected, because the element id must identify
		// exactly one row.
		if (map.Count != 1)
			throw new Exception($"TemporalCache Element modelId '{element}' returned {map.Count} occurrences when one expected.");

		ComposedCursor cursor = QueryBuilder.BuildQuery(ProgramCatalog2Appliance.Get(ProgramCache), ProgramCatalog2Appliance.Get(ProgramCache).GetIdentity(), fields);
		cursor.SetCursor<IOperationBatch>(QuotaRecordRecord.Get(map[0]));
		var keys = new List<KeyValuePair<string, object>>(cursor.GetProperties());
		int ordinal;
		Affiliate affiliate;
		string namespac;
		string formal;
		bool partial;
		int keyMatches;

		if (keys.Count != 5)
			throw new Exception($"TemporalCache Element expects five intersects when {keys.Count} returned.");
		// Starting values, each replaced by the loop below; the loop throws unless all five fields
		// appear.
		ordinal = EmbeddedData.ReadInt32(34756);
		affiliate = (Affiliate)EmbeddedData.ReadInt32(34760);
		namespac = string.Empty;
		formal = string.Empty;
		partial = EmbeddedData.ReadInt32(34764) != 0;
		keyMatches = 0;
		foreach ((string key, object value) in keys)
		{
			switch (key)
			{
				case "SyleBex.MetaBase.Element.Ordinal":
					ordinal = Convert.ToInt32(value);
					keyMatches += 1;
					continue;
				case "SyleBex.MetaBase.Element.Affiliate":
					string affiliateValue = value.ToString();

					if (!Enum.TryParse(affiliateValue, out affiliate) || !Enum.IsDefined(typeof(Affiliate), affiliate))
					{
						throw new Exception("TemporalCache Element Principal '" + affiliateValue + "' does not translate to an Affiliate");
					}

					keyMatches += 1;
					continue;
				case "SyleBex.MetaBase.Element.Namespace":
					namespac = value.ToString();
					keyMatches += 1;
					continue;
				case "SyleBex.MetaBase.Element.Formal":
					formal = value.ToString();
					keyMatches += 1;
					continue;
				case "SyleBex.MetaBase.Element.Partial":
					string dSgGA = value.ToString();

					// bool.TryParse accepts "True" or "false" in any letter case but rejects "1"
					// or "yes".
					if (!bool.TryParse(dSgGA, out partial))
					{
						throw new Exception("TemporalCache Element Partial '" + dSgGA + "' does not translate to a boolean");
					}
						
					keyMatches += 1;
					continue;
				default:
					throw new Exception("TemporalCache Principal Key not recognized: " + key);
			}
		}

		if (keyMatches != 5)
			throw new Exception($"TemporalCache Element coverage expects five when {keyMatches} occurred");

		// The second lookup argument is upper-cased when the catalog is not case sensitive,
		// matching how field names are handled.
		IRecordSource2? scope = ProgramCatalog2Appliance.Get(ProgramCache).Transform(ProgramCatalog2Appliance.Get(ProgramCache).Build(namespac, ProgramCatalog2Appliance.Get(ProgramCache).IsReadOnly() ? namespac : namespac.ToUpper()));
		if (scope == null)
			throw new ApplicationException("TemporalCache Element '" + formal + "' comparison not found, match is case sensitive");
		var scopes = new List<IElement>(scope.GetItems());

		// More than one match is rejected as ambiguous; a source with no items passes this check,
		// and then indexing scopes[0] throws ArgumentOutOfRangeException.
		if (scopes.Count > 1)
			throw new ApplicationException($"TemporalCache Element '{formal}' is ambiguous, {scopes.Count} matches found");
		// Attributes are loaded eagerly here, and LoadAttributes throws when an element has none,
		// so every element must have at least one attribute row.
		TypeDescriptor entry = new TypeDescriptor(ordinal, (byte)affiliate == EmbeddedData.ReadInt32(34816), namespac, formal, scopes[0], (ShortId)element, TransactionId, partial, named, LoadAttributes(element, caseSensitive), references);

		if (!loadAssociates)
			return entry;

		// A new, empty hydrated list means the walk from this element ignores what the caller has
		// already loaded.
		LoadAssociates(nodes, entry, caseSensitive, EmbeddedData.ReadInt32(34824) != 0, new Collection<ShortId>());
		return entry;
	}
		
	/// <summary>
	/// Reads the associate rows of one element and records each as an AssociateDefinition on the
	/// element. Rows with the embedded row shape go into the element's keyed map, rows whose owner
	/// is already in nodes go into GraphNodeOutboundC, and the rest go into NodeReferences. The owner
	/// is taken from the element itself, from nodes, from owners discovered in this call, or else
	/// loaded through LoadElement. In the non-composite mode, owners loaded here are walked
	/// recursively afterwards.
	/// </summary>
	private void LoadAssociates(IDictionary<string, IGraphNode> nodes, IGraphNode element, bool caseSensitive, bool composite, ICollection<ShortId> hydrated)
	{
		string[] fields = caseSensitive
			? new[] { "SyleBex.MetaBase.Associate.LinearId8", "SyleBex.MetaBase.Associate.ProgramId", "SyleBex.MetaBase.Associate.Donor", "SyleBex.MetaBase.Associate.Cardinality", "SyleBex.MetaBase.Associate.AggLock", "SyleBex.MetaBase.Associate.Inverse", "SyleBex.MetaBase.Associate.Namespace", "SyleBex.MetaBase.Associate.Formal" }
			: new[] { "SyleBex.MetaBase.Associate.LinearId8".ToUpper(), "SyleBex.MetaBase.Associate.ProgramId".ToUpper(), "SyleBex.MetaBase.Associate.Donor".ToUpper(), "SyleBex.MetaBase.Associate.Cardinality".ToUpper(), "SyleBex.MetaBase.Associate.AggLock".ToUpper(), "SyleBex.MetaBase.Associate.Inverse".ToUpper(), "SyleBex.MetaBase.Associate.Namespace".ToUpper(), "SyleBex.MetaBase.Associate.Formal".ToUpper() };
		ShortId elementId = NodeIdentity.Get(element);
		WhereCondition[] conditions =
		{
			new WhereCondition((Union)EmbeddedData.ReadInt32(34908), "SWT8762V", "89YK40YV", (Equate)EmbeddedData.ReadInt32(34912), new[] { elementId.ToString(CultureInfo.InvariantCulture) }, EmbeddedData.ReadInt32(34924), "IDENTITY")
		};
			
		ICollection<IQuotaRecord> map = CriteriaResolver.ResolveRecords(ProgramCatalog2Appliance.Get(ProgramCache), (ShortId)"SWT8762V", ProgramCatalog2Appliance.Get(ProgramCache).Schedule(EmbeddedData.ReadInt32(34928), TransactionRecordCounter.Get(Revision), TransactionRecordCounter.Get(Revision), EmbeddedData.ReadInt32(34932) != 0), conditions);
			
		// An element without associate rows is valid; it simply ends with no associates.
		if (map.Count == 0)
			return;

		ComposedCursor cursor = QueryBuilder.BuildQuery(ProgramCatalog2Appliance.Get(ProgramCache), ProgramCatalog2Appliance.Get(ProgramCache).GetIdentity(), fields);
		// discovered holds the owners loaded during this call, keyed by owner id; added collects
		// new owners that are merged into nodes before the recursion.
		var discovered = new Dictionary<ShortId, IGraphNode>();
		var added = new Dictionary<string, IGraphNode>();
			
		foreach (IQuotaRecord mapX in map)
		{
			cursor.SetCursor<IOperationBatch>(QuotaRecordRecord.Get(mapX));
			var keys = new List<KeyValuePair<string, object>>(cursor.GetProperties());

			// Rows may carry six or eight of the requested fields; any field that is not returned
			// keeps its default.
			if (keys.Count != 6 && keys.Count != 8)
				throw new Exception($"TemporalCache Associates expects six or eight Associates when {keys.Count} returned.");

			string associateId = string.Empty;
			ShortId programId = ShortId.Empty;
			bool aggregated = EmbeddedData.ReadInt32(34952) != 0;
			string composition = string.Empty;
			Cardinality cardinality = (Cardinality)EmbeddedData.ReadInt32(34956);
			ShortId xRefId = ShortId.Empty;
			AggLock aggLock = (AggLock)EmbeddedData.ReadInt32(34960);
			string? emission = string.Empty;
			string? transition = string.Empty;
			int keyMatches = 0;
					
			foreach ((string key, object value) in keys)
			{
				switch (key)
				{
					case "SyleBex.MetaBase.Associate.LinearId8":
						associateId = value.ToString()!;
						keyMatches += 1;
						continue;
					case "SyleBex.MetaBase.Associate.ProgramId":
						string ccXMA = value.ToString();
								
						if (!ShortId.TryParse(ccXMA, out programId))
						{
							throw new Exception("Inversion programId '" + ccXMA + "' does not translate to an Id8");
						}
								
						keyMatches += 1;
						continue;
					case "SyleBex.MetaBase.Associate.Donor":
						composition = value.ToString()!;
						keyMatches += 1;
						continue;
					case "SyleBex.MetaBase.Associate.Cardinality":
						string M93c3N = value.ToString();

						// An "Alias" cardinality is stored as OneMany with the aggregated flag
						// taken from embedded data. For example, a row reading "Alias" ends with
						// cardinality OneMany rather than failing the enum parse.
						if (M93c3N == "Alias")
						{
							aggregated = EmbeddedData.ReadInt32(35004) != 0;
							M93c3N = "OneMany";
						}
								
						if (!Enum.TryParse(M93c3N, out Cardinality parsedCardinality) || !Enum.IsDefined(typeof(Cardinality), parsedCardinality))
						{
							throw new ArgumentException("Cardinality value '" + M93c3N + "' does not translate to a Cardinality");
						}
								
						cardinality = parsedCardinality;
						keyMatches += 1;
						continue;
					case "SyleBex.MetaBase.Associate.AggLock":
						string pOKM0STW = value.ToString();
								
						if (!Enum.TryParse(pOKM0STW, out AggLock parsedAggLock) || !Enum.IsDefined(typeof(AggLock), parsedAggLock))
						{
							throw new ArgumentException("AggLock value '" + pOKM0STW + "' does not translate to a AggLock");
						}
								
						aggLock = parsedAggLock;
						keyMatches += 1;
						continue;
					case "SyleBex.MetaBase.Associate.Inverse":
						string l4o1H7317 = value.ToString();
								
						if (!ShortId.TryParse(l4o1H7317, out xRefId))
						{
							throw new Exception("Inversion id '" + l4o1H7317 + "' does not translate to an Id8");
						}
								
						keyMatches += 1;
						continue;
					case "SyleBex.MetaBase.Associate.Namespace":
						emission = value.ToString();
						keyMatches += 1;
						continue;
					case "SyleBex.MetaBase.Associate.Formal":
						transition = value.ToString();
						keyMatches += 1;
						continue;
					default:
						throw new Exception("TemporalCache Associates Key not recognized: " + key);
				}
			}

			if (keyMatches != 6 && keyMatches != 8)
				throw new Exception($"TemporalCache Outbound coverage expects six or eight when {keyMatches} occurred");

			// The Donor value is the owning element's id. It must parse as a ShortId, while
			// composition keeps the string form used to key nodes.
			if (!ShortId.TryParse(composition, out ShortId element_Id))
			{
				throw new IncidentException((ShortId)"R3YCKS4S", Array.Empty<string>());
			}
					
			if (programId == HydrateProgramId)
				programId = ProgramCatalog2Appliance.Get(ProgramCache).GetIdentity();
					
			// host is true when the associate's program differs from the program of the element
			// being read.
			bool host = programId.CompareTo(GraphNodeElement.Get(element).GetProgram().GetId()) != 0;
			string associationSyleBexName = string.Empty;
			if (composite)
			{
				bool debug1 = nodes.ContainsKey(composition);

				// Rows with the field count given by embedded data are kept under their associate
				// id in the element's own map, naming the owner by its id string only.
				if (keyMatches == EmbeddedData.ReadInt32(35048))
				{
					GraphNodeInward.Get(element).Add(associateId, new AssociateDefinition(element, composition, (ShortId)associateId, programId, cardinality, aggLock, aggregated, debug1, EmbeddedData.ReadInt32(35052) != 0, host, xRefId, emission, transition, associationSyleBexName, LoadAssociations(associateId, host, caseSensitive)));
				}
				else
				{
					IEnumerable<IPeerPair> elements = LoadAssociations(associateId, host, caseSensitive);
					// compositeInverse means the element is its own owner, so no owner lookup or
					// load is needed.
					bool compositeInverse = NodeIdentity.Get(element) == element_Id;
					IGraphNode ownerX;

					if (compositeInverse)
						ownerX = element;
					else if (debug1)
						ownerX = nodes[composition];
					else
						ownerX = LoadElement(new Dictionary<string, IGraphNode>(nodes) {{ (string)NodeIdentity.Get(element), element }}, GraphNodeInward.Get(element), (string)element_Id, host, caseSensitive, EmbeddedData.ReadInt32(35056) != 0);
							
					associationSyleBexName = GraphNodeFormal.Get(ownerX);
					AssociateDefinition nxg8o = new AssociateDefinition(element, ownerX, (ShortId)associateId, programId, cardinality, aggLock, aggregated, debug1 | compositeInverse, compositeInverse, host, xRefId, emission, transition, associationSyleBexName, elements);

					// Owners that were not already in nodes are recorded so they can be merged
					// into nodes later.
					if (!debug1)
						added.TryAdd((string)element_Id, ownerX);
							
					NodeReferences.Get(element).Add(nxg8o);
				}
			}
			else if (!hydrated.Contains(element_Id))
			{
				bool compositeInverse = NodeIdentity.Get(element) == element_Id;
				IReferenceInfo hitOwnership;

				if (compositeInverse && keyMatches == EmbeddedData.ReadInt32(35060))
				{
					hitOwnership = new AssociateDefinition(element, composition, (ShortId)associateId, programId, cardinality, aggLock, aggregated, EmbeddedData.ReadInt32(35064) != 0, EmbeddedData.ReadInt32(35068) != 0, host, xRefId, emission, transition, associationSyleBexName, LoadAssociations(associateId, host, caseSensitive));
					GraphNodeInward.Get(element).Add(associateId, hitOwnership);
				}
				else
				{
					bool descendant_hitOwner = nodes.ContainsKey(composition);

					// An existing key, including a null placeholder added for an inverse id, is
					// replaced by the full definition read from the row.
					if (GraphNodeInward.Get(element).Keys.Contains(associateId))
					{
						GraphNodeInward.Get(element)[associateId] = new AssociateDefinition(element, composition, (ShortId)associateId, programId, cardinality, aggLock, aggregated, descendant_hitOwner, compositeInverse, host, xRefId, emission, transition, associationSyleBexName, LoadAssociations(associateId, host, caseSensitive));
					}
					else if (descendant_hitOwner || !discovered.ContainsKey(element_Id) || keyMatches != EmbeddedData.ReadInt32(35072))
					{
						// A row is dropped only when both the model Protocol and the row's field
						// count equal values read from embedded data.
						if ((byte)Protocol != EmbeddedData.ReadInt32(35076) || keyMatches != EmbeddedData.ReadInt32(35080))
						{
							IEnumerable<IPeerPair> elements = LoadAssociations(associateId, host, caseSensitive);
							IGraphNode hitOwner;
							
							if (compositeInverse)
								hitOwner = element;
							else if (descendant_hitOwner)
								hitOwner = nodes[composition];
							else if (discovered.ContainsKey(element_Id))
								hitOwner = discovered[(ShortId)composition];
							else
							{
								// A newly loaded owner goes into _discoveredNodes for
								// LoadPrincipals to promote later, and into discovered so further
								// rows of this call reuse it instead of reloading it.
								hitOwner = LoadElement(new Dictionary<string, IGraphNode>(nodes), GraphNodeInward.Get(element), (string)element_Id, host, caseSensitive, EmbeddedData.ReadInt32(35084) != 0);
								_discoveredNodes.Add(hitOwner);
								discovered.Add((ShortId)composition, hitOwner);
							}

							associationSyleBexName = GraphNodeFormal.Get(hitOwner);
							hitOwnership = new AssociateDefinition(element, hitOwner, (ShortId)associateId, programId, cardinality, aggLock, aggregated, descendant_hitOwner | compositeInverse, compositeInverse, host, xRefId, emission, transition, associationSyleBexName, elements);
							if (!compositeInverse && !descendant_hitOwner)
							{
								// A null placeholder under the inverse id marks the back link as
								// expected. It must be replaced by the owner's own associate row
								// before LinkInverses runs, which otherwise throws.
								GraphNodeInward.Get(hitOwner).Add((string)xRefId, null);
							}

							if (!descendant_hitOwner)
								added.TryAdd((string)element_Id, hitOwner);
									
							// References to owners already in nodes go to GraphNodeOutboundC; all
							// others go to NodeReferences, which is the list LinkInverses walks.
							if (descendant_hitOwner)
								GraphNodeOutboundC.Get(element).Add(hitOwnership);
							else
								NodeReferences.Get(element).Add(hitOwnership);
						}
					}
				}
			}
		}

		// The composite mode does not recurse into the owners it loaded.
		if (composite)
			return;

		// Each owner found in this call has its own associates walked. The caller's nodes
		// dictionary is mutated with the owners collected here, and TryAdd makes the repeated
		// merges in each pass harmless. The hydrated list is shared by reference across the
		// recursion.
		foreach (KeyValuePair<ShortId, IGraphNode> pending in discovered)
		{
			foreach (KeyValuePair<string, IGraphNode> entry in added)
			{
				nodes.TryAdd(entry.Key, entry.Value);
			}

			LoadAssociates(new Dictionary<string, IGraphNode>(nodes), pending.Value, caseSensitive, EmbeddedData.ReadInt32(35088) != 0, hydrated);
		}
	}

	/// <summary>
	/// For every reference on the node, finds the matching inverse in the owner's keyed map and
	/// adds a mirrored AssociateDefinition. When ReferenceInfoRemote is true for the reference, the
	/// mirror goes on this node; otherwise it goes on the owner. A null inverse means the owner
	/// never supplied its side and raises an IncidentException.
	/// </summary>
	private static void LinkInverses(IGraphNode fkPufL)
	{
		foreach (IReferenceInfo association in NodeReferences.Get(fkPufL))
		{
			IReferenceInfo? xRef = GraphNodeInward.Get(ReferenceInfoHost.Get(association))[(string)ReferenceInverse.Get(association)];

			if (xRef == null)
			{
				throw new IncidentException((ShortId)"G044B8ML", Array.Empty<string>());
			}
			
			IReferenceInfo inverse = xRef;
			
			if (ReferenceInfoRemote.Get(association))
			{
				GraphNodeInbound.Get(fkPufL).Add(new AssociateDefinition(fkPufL, ReferenceInfoForward.Get(inverse), ReferenceInfoId.Get(inverse), ReferenceInfoProgramId.Get(inverse), ReferenceInfoCardinality.Get(inverse), ReferenceInfoAggLock.Get(inverse), ReferenceInfoAlias.Get(inverse), ReferenceInfoCircular.Get(association), ReferenceInfoSelf.Get(association), EmbeddedData.ReadInt32(35092) != 0, ReferenceInverse.Get(inverse), ReferenceInfoNamespace.Get(inverse), ReferenceInfoFormal.Get(inverse), ReferenceInfoDataType.Get(inverse), inverse.Attributes));
			}
			else
			{
				GraphNodeInbound.Get(ReferenceInfoHost.Get(association)).Add(new AssociateDefinition(ReferenceInfoDonor.Get(inverse), fkPufL, ReferenceInfoId.Get(inverse), ReferenceInfoProgramId.Get(inverse), ReferenceInfoCardinality.Get(inverse), ReferenceInfoAggLock.Get(inverse), ReferenceInfoAlias.Get(inverse), ReferenceInfoCircular.Get(association), ReferenceInfoSelf.Get(association), EmbeddedData.ReadInt32(35096) != 0, ReferenceInverse.Get(inverse), ReferenceInfoNamespace.Get(inverse), ReferenceInfoFormal.Get(inverse), ReferenceInfoDataType.Get(inverse), inverse.Attributes));
			}

			// The recursion moves into the owner only when the link went onto the owner and
			// ReferenceInfoCircular is false for the inverse; the key comparison stops a node from
			// recursing into itself.
			if (!ReferenceInfoRemote.Get(association) && !ReferenceInfoCircular.Get(inverse))
			{
				if (NodeIdentity.Get(fkPufL).Key != NodeIdentity.Get(ReferenceInfoHost.Get(association)).Key)
					LinkInverses(ReferenceInfoHost.Get(association));
			}
		}
	}
		
	/// <summary>
	/// Reads the attribute ids of one element and loads each through LoadAttribute, returning them
	/// in row order. An element with no attribute row throws. Revised is raised to the highest
	/// owner revision among the rows; for example, rows at revisions 5, 9 and 7 leave Revised at 9
	/// unless it was already higher.
	/// </summary>
	private IEnumerable<ITypeMetadata> LoadAttributes(string emission, bool cplKmNrO)
	{
		Collection<ITypeMetadata> fields = new Collection<ITypeMetadata>();
		string[] debug = cplKmNrO
			? new[] { "SyleBex.MetaBase.ElementAttribute.LinearId8" }
			: new[] { "SyleBex.MetaBase.ElementAttribute.LinearId8".ToUpper() };
		WhereCondition[] conditions =
		{
			new WhereCondition((Union)EmbeddedData.ReadInt32(35124), "L4QV1563", "VV3GH9R6", (Equate)EmbeddedData.ReadInt32(35128), new[] { emission }, EmbeddedData.ReadInt32(35140), "IDENTITY")
		};
			
		ICollection<IQuotaRecord> map = CriteriaResolver.ResolveRecords(ProgramCatalog2Appliance.Get(ProgramCache), (ShortId)"L4QV1563", ProgramCatalog2Appliance.Get(ProgramCache).Schedule(EmbeddedData.ReadInt32(35144), TransactionRecordCounter.Get(Revision), TransactionRecordCounter.Get(Revision), EmbeddedData.ReadInt32(35148) != 0), conditions);
			
		if (map.Count == 0)
			throw new Exception("TemporalCache Fields ElementId " + emission + " returned zero fields.");

		ComposedCursor cursor = QueryBuilder.BuildQuery(ProgramCatalog2Appliance.Get(ProgramCache), ProgramCatalog2Appliance.Get(ProgramCache).GetIdentity(), debug);
		foreach (IQuotaRecord mapX in map)
		{
			if (TransactionRecordCounter.Get(QuotaRecordRecord.Get(mapX).Owner()) > Revised)
				Revised = TransactionRecordCounter.Get(QuotaRecordRecord.Get(mapX).Owner());

			cursor.SetCursor<IOperationBatch>(QuotaRecordRecord.Get(mapX));
			var keys = new List<KeyValuePair<string, object>>(cursor.GetProperties());

			// Only the single id field may come back; anything else stops the load.
			if (keys.Count != 1)
				throw new Exception($"TemporalCache Fields expects one intersects when {keys.Count} returned.");
			string id = string.Empty;
			int keyMatches = 0;
				
			foreach ((string key, object value) in keys)
			{
				if (key == "SyleBex.MetaBase.ElementAttribute.LinearId8")
				{
					id = value.ToString();
					keyMatches += 1;
				}
				else
				{
					throw new Exception("TemporalCache Field Key not recognized: " + key);
				}
			}

			if (keyMatches != 1)
				throw new Exception($"TemporalCache Field coverage expects one when {keyMatches} occurred");
			fields.Add(LoadAttribute(id, cplKmNrO));
		}

		return fields;
	}

	/// <summary>
	/// Reads one attribute row by id and resolves its namespace through the catalog descriptors.
	/// When several rows match, only the first is used; zero rows throws.
	/// </summary>
	private ITypeMetadata LoadAttribute(string fetchId, bool debug)
	{
		string[] metaBase_EaId = debug
			? new[] { "SyleBex.MetaBase.ElementAttribute.Ordinal", "SyleBex.MetaBase.ElementAttribute.Scope", "SyleBex.MetaBase.ElementAttribute.Namespace", "SyleBex.MetaBase.ElementAttribute.Formal", "SyleBex.MetaBase.ElementAttribute.Collective" }
			: new[] { "SyleBex.MetaBase.ElementAttribute.Ordinal".ToUpper(), "SyleBex.MetaBase.ElementAttribute.Scope".ToUpper(), "SyleBex.MetaBase.ElementAttribute.Namespace".ToUpper(), "SyleBex.MetaBase.ElementAttribute.Formal".ToUpper(), "SyleBex.MetaBase.ElementAttribute.Collective".ToUpper() };
		WhereCondition[] conditions =
		{
			new WhereCondition((Union)EmbeddedData.ReadInt32(35240), "L4QV1563", "8V9YPYF9", (Equate)EmbeddedData.ReadInt32(35244), new[] { fetchId }, EmbeddedData.ReadInt32(35256), "IDENTITY")
		};
			
		List<IQuotaRecord> map = CriteriaResolver.ResolveRecords(ProgramCatalog2Appliance.Get(ProgramCache), (ShortId)"L4QV1563", ProgramCatalog2Appliance.Get(ProgramCache).Schedule(EmbeddedData.ReadInt32(35260), TransactionRecordCounter.Get(Revision), TransactionRecordCounter.Get(Revision), EmbeddedData.ReadInt32(35264) != 0), conditions) as List<IQuotaRecord> ??
		                           throw new IncidentException((ShortId)"JG588JZ9", Array.Empty<string>());
			
		if (map.Count == 0)
			throw new Exception("TemporalCache EaId " + fetchId + " returned zero fields.");

		ComposedCursor cursor = QueryBuilder.BuildQuery(ProgramCatalog2Appliance.Get(ProgramCache), ProgramCatalog2Appliance.Get(ProgramCache).GetIdentity(), metaBase_EaId);
		cursor.SetCursor<IOperationBatch>(QuotaRecordRecord.Get(map[0]));

		var keys = new List<KeyValuePair<string, object>>(cursor.GetProperties());
		int ordinal;
		string scope;
		string namespac;
		string formal;
		Collective collective;
		int keyMatches;

		if (keys.Count != 5)
			throw new Exception($"TemporalCache Fields expects five intersects when {keys.Count} returned.");
		// Starting values, each replaced by the loop below; the loop throws unless all five fields
		// appear.
		ordinal = EmbeddedData.ReadInt32(35284);
		scope = string.Empty;
		namespac = string.Empty;
		formal = string.Empty;
		collective = (Collective)EmbeddedData.ReadInt32(35288);
		keyMatches = 0;
		foreach ((string key, object value) in keys)
		{
			switch (key)
			{
				case "SyleBex.MetaBase.ElementAttribute.Ordinal":
					ordinal = Convert.ToInt32(value);
					keyMatches += 1;
					continue;
				case "SyleBex.MetaBase.ElementAttribute.Scope":
					scope = value.ToString();
					keyMatches += 1;
					continue;
				case "SyleBex.MetaBase.ElementAttribute.Namespace":
					namespac = value.ToString();
					keyMatches += 1;
					continue;
				case "SyleBex.MetaBase.ElementAttribute.Formal":
					formal = value.ToString();
					keyMatches += 1;
					continue;
				case "SyleBex.MetaBase.ElementAttribute.Collective":
					string dSgGA = value.ToString();

					if (!Enum.TryParse(dSgGA, out Collective efjn4y1gq) || !Enum.IsDefined(typeof(Collective), efjn4y1gq))
					{
						throw new ArgumentException("Collective value '" + dSgGA + "' does not translate to a Collective");
					}
					
					collective = efjn4y1gq;
					keyMatches += 1;
					continue;
				default:
					throw new Exception("TemporalCache Field Key not recognized: " + key);
			}
		}

		if (keyMatches != 5)
			throw new Exception($"TemporalCache Field coverage expects five when {keyMatches} occurred");

		// The same case rule as LoadElement applies: the lookup name is upper-cased when the
		// catalog is not case sensitive.
		IDescriptor? eaId_scope = ProgramCatalog2Appliance.Get(ProgramCache).Apply(ProgramCatalog2Appliance.Get(ProgramCache).Compose(namespac, ProgramCatalog2Appliance.Get(ProgramCache).IsReadOnly() ? namespac : namespac.ToUpper()));
		if (eaId_scope == null)
			throw new ApplicationException("TemporalCache Field '" + formal + "' comparison not found, match is case sensitive");
		var eaId_scopes = new List<IContractNode>(eaId_scope.Items());

		// More than one match is rejected as ambiguous; a descriptor with no items passes this
		// check, and then eaId_scopes[0] throws ArgumentOutOfRangeException.
		if (eaId_scopes.Count > 1)
			throw new ApplicationException($"TemporalCache Field '{formal}' is ambiguous, {eaId_scopes.Count} matches found");
		return new MemberDescriptor(ordinal, namespac, formal, scope, collective, eaId_scopes[0]);
	}
		
	/// <summary>
	/// Reads the host and donor attribute ids for one associate and pairs them, throwing when none
	/// exist. Callers pass their host flag as composite, so for an associate from another program
	/// only the host is loaded as an attribute, and the donor stays as its raw id.
	/// </summary>
	private IEnumerable<IPeerPair> LoadAssociations(string associateId, bool composite, bool debug)
	{
		Collection<IPeerPair> resultSet = new Collection<IPeerPair>();
		string[] metaBase_Associations = debug
			? new[] { "SyleBex.MetaBase.Association.Host", "SyleBex.MetaBase.Association.Donor" }
			: new[] { "SyleBex.MetaBase.Association.Host".ToUpper(), "SyleBex.MetaBase.Association.Donor".ToUpper() };
		WhereCondition[] conditions =
		{
			new WhereCondition((Union)EmbeddedData.ReadInt32(35376), "LR227BBU", "Q2Z39E70", (Equate)EmbeddedData.ReadInt32(35380), new[] { associateId }, EmbeddedData.ReadInt32(35392), "IDENTITY")
		};
			
		ICollection<IQuotaRecord> map = CriteriaResolver.ResolveRecords(ProgramCatalog2Appliance.Get(ProgramCache), (ShortId)"LR227BBU", ProgramCatalog2Appliance.Get(ProgramCache).Schedule(EmbeddedData.ReadInt32(35396), TransactionRecordCounter.Get(Revision), TransactionRecordCounter.Get(Revision), EmbeddedData.ReadInt32(35400) != 0), conditions);
			
		if (map.Count == 0)
			throw new Exception("TemporalCache Associations associateId '" + associateId + "' returned zero occurrences.");
		ComposedCursor cursor = QueryBuilder.BuildQuery(ProgramCatalog2Appliance.Get(ProgramCache), ProgramCatalog2Appliance.Get(ProgramCache).GetIdentity(), metaBase_Associations);
		foreach (IQuotaRecord mapX in map)
		{
			cursor.SetCursor<IOperationBatch>(QuotaRecordRecord.Get(mapX));
			var keys = new List<KeyValuePair<string, object>>(cursor.GetProperties());
			if (keys.Count != 2)
				throw new Exception($"TemporalCache Associations expects two Associates when {keys.Count} returned.");
			string host = string.Empty;
			string donor = string.Empty;
			int keyMatches = 0;
				
			foreach ((string key, object value) in keys)
			{
				switch (key)
				{
					case "SyleBex.MetaBase.Association.Host":
						host = value.ToString();
						keyMatches += 1;
						continue;
					case "SyleBex.MetaBase.Association.Donor":
						donor = value.ToString();
						keyMatches += 1;
						continue;
					default:
						throw new Exception("TemporalCache Associations Key not recognized: " + key);
				}
			}
				
			if (keyMatches != 2)
				throw new Exception($"TemporalCache Associations coverage expects two when {keyMatches} occurred");
			// Each side that is loaded costs a separate LoadAttribute query per row.
			resultSet.Add(composite ? new AssociationPair(LoadAttribute(host, debug), donor) : new AssociationPair(LoadAttribute(host, debug), LoadAttribute(donor, debug)));
		}
			
		return resultSet;
	}
		
	/// <summary>
	/// Inserts an entry at its sorted position and throws on an entry that compares equal to one
	/// already held. For example, with [A, C], inserting B makes BinarySearch return ~1 (-2), and
	/// ~(-2) = 1 places B between A and C.
	/// </summary>
	private void AddEntry(IDocumentIndex entity)
	{
		int i = ElementList.BinarySearch(entity);
		if (i >= 0)
			throw new Exception($"Principal Id '{DocumentIndexPrincipal.Get(entity).Identifier()}' already exists. Possible root principal issue for {GraphNodeFormal.Get(DocumentIndexElementCache.Get(entity))}");
		ElementList.Insert(~i, entity);
	}
}
