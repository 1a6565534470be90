/*
 * Builds a paged graph result for one node at the time given by asOf. The constructor resolves the
 * node's document index through the relay and fails at once if none is found. GetGraph then finds
 * the transaction in force at asOf and builds the nested extractor. Create turns each filter into
 * inward links, and their matches are intersected before GetPaging cuts one page from the list.
 * GetPaging rewrites page and pageSize in place, so a second call on the same loader starts from
 * the adjusted values.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BelteRia.Bind.Interfaces;
using BelteRia.Identity;

namespace Ledger;

public sealed partial class GraphLoader : IGraphProvider
{
	readonly ShortId nodeId;
	readonly ShortId storeId;
	readonly IEnumerable<IWhere> wheres;
	readonly DateTime asOf;
	/// <summary>
	/// These two fields are not readonly because GetPaging normalises them, and GetGraph reads
	/// pageSize only after that normalisation.
	/// </summary>
	int page;
	int pageSize;
	bool inclusive;
	/// <summary>
	/// Assigned once in the constructor and only after the null check, so every other method can
	/// use it without checking.
	/// </summary>
	readonly IDocumentIndex index;

	public GraphLoader(ShortId nodeId, ShortId storeId, ShortId versionId, IEnumerable<IWhere> wheres, DateTime asOf, int page, int pageSize, bool inclusive, IRelayService relay)
	{
		this.nodeId=nodeId;
		this.storeId=storeId;
		this.wheres=wheres;
		this.asOf=asOf;
		this.page=page;
		this.pageSize=pageSize;
		this.inclusive=inclusive;
		// A null index aborts construction with an IncidentException carrying the node id and asOf
		// in sortable "s" format, so no loader exists without an index.
		IDocumentIndex resolved = relay.Resolve(this.nodeId, this.storeId, versionId);
		if(resolved==null)
		{
			ShortId code = IdentityFactory.Create("D99OCLDV");
			ShortId source = this.storeId;
			string[] details = new string[EmbeddedData.ReadInt32(9640)];
			details[EmbeddedData.ReadInt32(9644)] = IdFormatter.Format(this.nodeId);
			details[EmbeddedData.ReadInt32(9648)] = this.asOf.ToString("s");
			throw new IncidentException(code, source, details);
		}
		this.index=resolved;
	}

	public IGraph GetGraph()
	{
		IGraph result;
		try
		{
			// Finds the transaction in force at asOf; if there is none, nothing is queried and an
			// incident names the node and time.
			ITransactionRecord found = ProgramCatalog2Appliance.Invoke(ProgramEntryProgramCache.Invoke(DocumentIndexTemporalCache.Invoke(this.index))).CreateRevision(this.asOf);
			if(found==null)
			{
				ShortId code = IdentityFactory.Create("YB0490M3");
				ShortId source = this.storeId;
				string[] details = new string[EmbeddedData.ReadInt32(9416)];
				details[EmbeddedData.ReadInt32(9420)] = IdFormatter.Format(this.nodeId);
				details[EmbeddedData.ReadInt32(9424)] = this.asOf.ToString("s");
				throw new IncidentException(code, source, details);
			}
			ITransactionRecord transaction = found;
			// The nested feed is built before any records are selected, because both the
			// restriction in the no-filter branch and the final serialization use it.
			IExtractorNode extractor = BuildNestedFeed(DocumentIndexElementCache.Invoke(this.index));
			List<IQuotaRecord> records = new List<IQuotaRecord>();
			IPaging paging;
			Dictionary<IWhere, Collection<InwardLink>> groups = Create();
			byte[] payload;
			// With no filters, every record in the selected range passes only through the
			// extractor's restriction; otherwise the records are the intersection of every link's
			// matches.
			if(groups.Count==0)
			{
				records = new List<IQuotaRecord>(FeedPrimary.Invoke(extractor).Filter(ProgramCatalog2Appliance.Invoke(ProgramEntryProgramCache.Invoke(DocumentIndexTemporalCache.Invoke(this.index))).Schedule(EmbeddedData.ReadInt32(9428), TransactionRecordCounter.Invoke(transaction), TransactionRecordCounter.Invoke(transaction), EmbeddedData.ReadInt32(9432)!=0)));
				paging = GetPaging(ref records);
			}
			else
			{
				// position counts links across all filter groups, not within one group, so the
				// strictness rule below depends on a link's overall order.
				int position = EmbeddedData.ReadInt32(9436);
				foreach(KeyValuePair<IWhere, Collection<InwardLink>> pair in groups)
				{
					pair.Deconstruct(out IWhere filter, out Collection<InwardLink> links);
					foreach(InwardLink link in links)
					{
						List<IQuotaRecord> matches = new List<IQuotaRecord>(BindSerializer.CollectMatches(BindSerializer.InwardRestrict((FilterLinkBase)link, ProgramCatalog2Appliance.Invoke(ProgramEntryProgramCache.Invoke(DocumentIndexTemporalCache.Invoke(this.index))).Schedule(EmbeddedData.ReadInt32(9440), TransactionRecordCounter.Invoke(transaction), TransactionRecordCounter.Invoke(transaction), this.inclusive)), TransactionRecordCounter.Invoke(transaction), this.inclusive, InwardLinkOver.Invoke(link), NoRootNode.Default));
						// Matches that the record's own options reject are dropped before merging,
						// so they can never reach the intersection.
						matches = NodeFilter(matches);
						bool strict = EmbeddedData.ReadInt32(9444)!=0;
						int previous = position;
						position = previous + EmbeddedData.ReadInt32(9448);
						// Links at or below the stored position threshold keep the stored default
						// strictness; later links take it from comparing the filter's
						// WhereUnion value with a stored code.
						if(previous > EmbeddedData.ReadInt32(9452))
						{
							strict = (int)WhereUnion.Invoke(filter) == EmbeddedData.ReadInt32(9456);
						}
						// The shorter list is always passed first; on the first link records is
						// still empty (count 0 is at most matches.Count), so the call is
						// MergeRecords(records, matches, strict).
						records = records.Count <= matches.Count ? CriteriaResolver.MergeRecords(records, matches, strict) : CriteriaResolver.MergeRecords(matches, records, strict);
					}
				}
				paging = GetPaging(ref records);
			}
			// Uses pageSize after GetPaging has adjusted it; when PagingCount reports zero for
			// the paging, only a flag is serialized instead of the node records.
			payload = PagingCount.Invoke(paging) == 0 ? BindSerializer.SerializeFlag(this.pageSize > EmbeddedData.ReadInt32(9464)) : BindSerializer.SerializeNodes(records, extractor, this.pageSize > EmbeddedData.ReadInt32(9460), this.inclusive);
			result = new GraphSource2(NameExtractor.Invoke(transaction), payload, paging, EmbeddedData.ReadInt32(9468), "IDENTITY");
		}
		catch(Exception exception)
		{
			ShortId code = IdentityFactory.Create("X29CLU1F");
			Exception inner = exception;
			string[] details = new string[EmbeddedData.ReadInt32(9472)];
			details[EmbeddedData.ReadInt32(9476)] = exception.Message;
			throw new IncidentException(code, inner, details);
		}
		return result;
	}

	/// <summary>
	/// Maps each filter to the inward links that evaluate it, keyed by the filter object, so a
	/// filter equal to an earlier one makes Dictionary.Add throw ArgumentException.
	/// </summary>
	Dictionary<IWhere, Collection<InwardLink>> Create()
	{
		Dictionary<IWhere, Collection<InwardLink>> groups = new Dictionary<IWhere, Collection<InwardLink>>();
		foreach(IWhere filter in this.wheres)
		{
			Collection<InwardLink> links = new Collection<InwardLink>();
			// The lookup key joins the filter's two name parts with a dot; a key that is not in
			// the node map aborts with the key, node id and asOf.
			string key = string.Concat(WhereClassId.Invoke(filter), ".", WhereField.Invoke(filter));
			if(!DocumentIndexManifest.Invoke(this.index).ContainsKey(key))
			{
				ShortId code = IdentityFactory.Create("W7667207");
				string[] details = new string[EmbeddedData.ReadInt32(9480)];
				details[EmbeddedData.ReadInt32(9484)] = key;
				details[EmbeddedData.ReadInt32(9488)] = IdFormatter.Format(this.nodeId);
				details[EmbeddedData.ReadInt32(9492)] = this.asOf.ToString("s");
				throw new IncidentException(code, details);
			}
			List<IReferenceInfo> references = new List<IReferenceInfo>((IEnumerable<IReferenceInfo>)DocumentIndexManifest.Invoke(this.index)[key]);
			// A key with no references is evaluated against the index's own node as a single link.
			if(references.Count==0)
			{
				links.Add(PredicateProcessor(DocumentIndexElementCache.Invoke(this.index), filter));
				groups.Add(filter, links);
			}
			else
			{
				foreach(IReferenceInfo reference in references)
				{
					IReferenceInfo found = ReferenceInfoHost.Invoke(reference).FindChild(ReferenceInverse.Invoke(reference));
					if(found==null)
					{
						throw new IncidentException(IdentityFactory.Create("HWR36M2G"), Array.Empty<string>());
					}
					IReferenceInfo association = found;
					List<IPeerPair> members = new List<IPeerPair>(association.Attributes);
					// Associations with more attributes than the stored limit, and those for which
					// ReferenceInfoRemote is true, abort the whole load; only the remaining ones add a
					// link.
					if(members.Count > EmbeddedData.ReadInt32(9496))
					{
						string message = $"Language.Read.Process filter on '{key}' references composite association with {GraphNodeNamespace.Invoke(ReferenceInfoDonor.Invoke(association))}. Reference Donor field directly.";
						throw new Exception("2FY701WS");
					}
					if(ReferenceInfoRemote.Invoke(association))
					{
						Collection<string> names = new Collection<string>();
						foreach(IPeerPair member in association.Attributes)
						{
							names.Add(association.Donor != null ? TypeMetadataFormal.Invoke(PeerPairDonor.Invoke(member)) : TypeMetadataFormal.Invoke(PeerPairHost.Invoke(member)));
						}
						string[] details = new string[EmbeddedData.ReadInt32(9508)];
						throw new Exception("4QN336IU");
					}
					else
					{
						links.Add(PredicateProcessor(ReferenceInfoDonor.Invoke(association), filter));
					}
				}
				groups.Add(filter, links);
			}
		}
		return groups;
	}

	/// <summary>
	/// Each member overwrites condition, so only the last member's column is used; the count check
	/// rejects any number of members other than the stored expected count.
	/// </summary>
	InwardLink RawProcessor(IGraphNode node, IEnumerable<IPeerPair> members, IWhere filter)
	{
		IExtractorNode feed = BuildFlatFeed(node);
		int count = EmbeddedData.ReadInt32(9512);
		IWhere condition = NoCondition.Default;
		foreach(IPeerPair member in members)
		{
			condition = new WhereCondition(WhereUnion.Invoke(filter), IdFormatter.Format(NodeIdentity.Invoke(node)), TypeMetadataFormal.Invoke(PeerPairHost.Invoke(member)), WhereEquate.Invoke(filter), WhereCriteria.Invoke(filter), EmbeddedData.ReadInt32(9516), "IDENTITY");
			count += EmbeddedData.ReadInt32(9520);
		}
		if(count != EmbeddedData.ReadInt32(9524))
		{
			throw new Exception($"One association expected when {count} passed");
		}
		IExtractorNode resultFeed = feed;
		IWhere resultCondition = condition;
		if(condition == null)
		{
			throw new IncidentException(IdentityFactory.Create("IB9871UG"), Array.Empty<string>());
		}
		return new InwardLink(resultFeed, resultCondition);
	}

	/// <summary>
	/// Builds one link pairing a flat feed of the node with a condition that copies the filter's
	/// parts and carries the same name pair used for the lookup key in Create.
	/// </summary>
	InwardLink PredicateProcessor(IGraphNode node, IWhere filter)
	{
		return new InwardLink(BuildFlatFeed(node), new WhereCondition(WhereUnion.Invoke(filter), WhereClassId.Invoke(filter), WhereField.Invoke(filter), WhereEquate.Invoke(filter), WhereCriteria.Invoke(filter), EmbeddedData.ReadInt32(9536), "IDENTITY"));
	}

	/// <summary>
	/// Attaches one feature per attribute of every reference, placed at the column's ordinal in its
	/// layout, then adds a branch per reference built by the two-argument overload.
	/// </summary>
	IExtractorNode BuildFlatFeed(IGraphNode node)
	{
		Feed feed = new Feed(IdFormatter.Format(this.nodeId), GraphNodeNamespace.Invoke(node), GraphNodeFormal.Invoke(node), GraphNodeOrdinal.Invoke(node), DocumentIndexPrincipal.Invoke(this.index).GetProgram().GetCollation(), GraphNodeElement.Invoke(node));
		foreach(IReferenceInfo reference in GraphNodeInbound.Invoke(node))
		{
			foreach(IPeerPair member in reference.Attributes)
			{
				// IndexOf yields null when the column is absent from its layout, which aborts the
				// load instead of attaching a feature at a wrong ordinal.
				int? position = TypeMetadataField.Invoke(PeerPairDonor.Invoke(member)).GetParent().FindFieldIndex(TypeMetadataField.Invoke(PeerPairDonor.Invoke(member)));
				if(!position.HasValue)
				{
					throw new IncidentException(IdentityFactory.Create("HS169UB5"), Array.Empty<string>());
				}
				int ordinal = position.GetValueOrDefault();
				Feature feature = new Feature(feed, ordinal, TypeMetadataField.Invoke(PeerPairDonor.Invoke(member)).GetPrimitive(), TypeMetadataField.Invoke(PeerPairDonor.Invoke(member)).CreateCursor(ordinal));
				feed.Attach(feature);
			}
			ExtractorNodeInwards.Invoke(feed).Add(BuildFlatFeed(feed, reference));
		}
		return feed;
	}

	IExtractorNode BuildNestedFeed(IGraphNode node)
	{
		Feed feed = new Feed(IdFormatter.Format(this.nodeId), GraphNodeNamespace.Invoke(node), GraphNodeFormal.Invoke(node), GraphNodeOrdinal.Invoke(node), DocumentIndexPrincipal.Invoke(this.index).GetProgram().GetCollation(), GraphNodeElement.Invoke(node));
		// Only the first root type is applied; if none is root, the feed stays without one and the
		// next check aborts with the node's name.
		foreach(ITypeMetadata type in node.Links)
		{
			if(TypeMetadataField.Invoke(type).IsRoot())
			{
				ExtractorNodePrimarySetter.Invoke(feed, TypeMetadataField.Invoke(type));
				break;
			}
		}
		if(FeedPrimary.Invoke(feed)==null)
		{
			ShortId code = IdentityFactory.Create("K9A1JHL6");
			string[] details = new string[EmbeddedData.ReadInt32(9556)];
			details[EmbeddedData.ReadInt32(9560)] = GraphNodeNamespace.Invoke(node);
			throw new IncidentException(code, details);
		}
		Dictionary<IFieldDescriptor2, IReferenceInfo> pending = new Dictionary<IFieldDescriptor2, IReferenceInfo>();
		foreach(IFieldDescriptor field in DocumentNodeAttributes.Invoke(node.BuildSnapshot()))
		{
			// Fields for which FieldDescriptorReference is true become placeholder features whose
			// reference is remembered; all other fields are placed at their column ordinal.
			if(FieldDescriptorReference.Invoke(field))
			{
				Feature feature = new Feature(feed, FieldDescriptorOrdinal.Invoke(field), (BelteRia.Reference.Primitive)EmbeddedData.ReadInt32(9564), FieldDescriptorName.Invoke(field), FieldDescriptorReference.Invoke(field), field.Unique, FieldDescriptorRequired.Invoke(field));
				feed.Attach(feature);
				pending.Add(feature, FieldDescriptorAssociate.Invoke(field));
			}
			else
			{
				int? position = TypeMetadataField.Invoke(FieldDescriptorFieldCache.Invoke(field)).GetParent().FindFieldIndex(TypeMetadataField.Invoke(FieldDescriptorFieldCache.Invoke(field)));
				if(!position.HasValue)
				{
					throw new IncidentException(IdentityFactory.Create("O6YJ32WI"), Array.Empty<string>());
				}
				int ordinal = position.GetValueOrDefault();
				feed.Attach(new Feature(feed, TypeMetadataField.Invoke(FieldDescriptorFieldCache.Invoke(field)), FieldDescriptorOrdinal.Invoke(field), TypeMetadataField.Invoke(FieldDescriptorFieldCache.Invoke(field)).GetPrimitive(), FieldDescriptorName.Invoke(field), FieldDescriptorReference.Invoke(field), field.Unique, FieldDescriptorRequired.Invoke(field), TypeMetadataField.Invoke(FieldDescriptorFieldCache.Invoke(field)).CreateCursor(ordinal)));
			}
		}
		// Child feeds are built only after every field of this level has been attached, and each
		// one is linked through the feature's Next.
		foreach(KeyValuePair<IFieldDescriptor2, IReferenceInfo> entry in pending)
		{
			entry.Key.Owner = BuildNestedFeed(feed, FieldDescriptor2Collection.Invoke(entry.Key), entry.Value);
		}
		return feed;
	}

	PagingRequest GetPaging(ref List<IQuotaRecord> records)
	{
		// Zero page and zero pageSize are replaced by stored defaults before any range is
		// computed.
		if(this.page==0)
		{
			this.page = EmbeddedData.ReadInt32(9588);
		}
		if(this.page < EmbeddedData.ReadInt32(9592))
		{
			this.page *= EmbeddedData.ReadInt32(9596);
		}
		if(this.pageSize==0)
		{
			this.pageSize = EmbeddedData.ReadInt32(9600);
		}
		if(this.pageSize < EmbeddedData.ReadInt32(9604))
		{
			// Reverses the caller's list in place before slicing, then turns the size into a
			// positive one capped at a stored maximum.
			records.Reverse();
			this.pageSize *= EmbeddedData.ReadInt32(9608);
			if(this.pageSize > EmbeddedData.ReadInt32(9612))
			{
				this.pageSize = EmbeddedData.ReadInt32(9616);
			}
		}
		// Integer division counts full pages, for example 25 records at size 10 give 2 with
		// remainder 5, and a remainder above the stored threshold adds a further page.
		int pageCount = records.Count==0 ? EmbeddedData.ReadInt32(9620) : records.Count / this.pageSize;
		if(records.Count % this.pageSize > EmbeddedData.ReadInt32(9624))
		{
			pageCount += EmbeddedData.ReadInt32(9628);
		}
		// Clamps a page past the end to the last page, so a request beyond the data returns the
		// final page.
		if(pageCount<this.page)
		{
			this.page=pageCount;
		}
		int start = (this.page - EmbeddedData.ReadInt32(9632)) * this.pageSize;
		int end = this.page * this.pageSize;
		int take = this.pageSize;
		// On a short last page, take shrinks to the records left after start; GetRange throws if
		// start or take is negative or runs past the list, and GetGraph wraps that.
		if(end > records.Count)
		{
			take = records.Count - start;
		}
		// total is taken before the slice, so the paging reports the full match count while the
		// caller's list is replaced by the page.
		int total = records.Count;
		List<IQuotaRecord> slice = records.GetRange(start, take);
		records = slice;
		return new PagingRequest(this.page, pageCount, take, total, EmbeddedData.ReadInt32(9636), "IDENTITY");
	}

	/// <summary>
	/// Keeps only records whose own options accept them, in their original order; an empty input
	/// gives an empty list.
	/// </summary>
	static List<IQuotaRecord> NodeFilter(List<IQuotaRecord> records)
	{
		List<IQuotaRecord> accepted = new List<IQuotaRecord>();
		foreach(IQuotaRecord record in records)
		{
			if(QuotaRecordRecord.Invoke(record).Record2().CanRun(QuotaRecordRecord.Invoke(record), QuotaRecordUpper.Invoke(record)))
			{
				accepted.Add(record);
			}
		}
		return accepted;
	}
}
