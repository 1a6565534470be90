/*
 * GraphLoader's two child-feed builders, called from BuildFlatFeed(node) and
 * BuildNestedFeed(node) but written in no file. Each builds the feed of the node on the host side
 * of a reference and joins it to the parent feed through one access record per attribute pair:
 * the host's column (the pair's host type) is matched with the values the parent's record holds
 * in the donor column, read by a cursor that the parent binds with its record. The flat form is an
 * inward link (the filter walk of CollectMatches); the nested form is the outward link a
 * reference field's feature owns, over the host's whole nested feed (what BindSerializer writes).
 */
using System;
using System.Collections.ObjectModel;
using BelteRia.Reference;

namespace Ledger;

public sealed partial class GraphLoader
{
	InwardLink BuildFlatFeed(Feed parent, IReferenceInfo reference)
	{
		IGraphNode host = ReferenceInfoHost.Invoke(reference);
		Feed feed = new Feed(IdFormatter.Format(this.nodeId), GraphNodeNamespace.Invoke(host), GraphNodeFormal.Invoke(host), GraphNodeOrdinal.Invoke(host), DocumentIndexPrincipal.Invoke(this.index).GetProgram().GetCollation(), GraphNodeElement.Invoke(host));
		return new InwardLink(feed, JoinFilters(parent, host, reference), reference.Circular, true);
	}

	IFieldDescriptor3 BuildNestedFeed(Feed parent, bool collection, IReferenceInfo reference)
	{
		IGraphNode host = ReferenceInfoHost.Invoke(reference);
		IExtractorNode feed = BuildNestedFeed(host);
		return new OutwardLink(feed, JoinFilters(parent, host, reference), new Collection<IAccessRecord>(), collection, reference.Circular, reference.Remote, true);
	}

	/// <summary>
	/// One access record per attribute pair: the host's column must hold one of the values the
	/// parent's donor column holds. The donor column's cursor is added to the parent's extractors,
	/// so binding the parent to a record binds it too.
	/// </summary>
	static Collection<IAccessRecord> JoinFilters(Feed parent, IGraphNode host, IReferenceInfo reference)
	{
		Collection<IAccessRecord> filters = new Collection<IAccessRecord>();
		foreach (IPeerPair member in reference.Attributes)
		{
			IContractNode donor = TypeMetadataField.Invoke(PeerPairDonor.Invoke(member));
			int? position = donor.GetParent().FindFieldIndex(donor);
			if (!position.HasValue)
			{
				throw new Exception($"Join field '{TypeMetadataFormal.Invoke(PeerPairDonor.Invoke(member))}' is not in its element");
			}
			ICursor method = donor.CreateCursor(position.GetValueOrDefault());
			ExtractorNodeExtractors.Get(parent).Add(Cursors.From(method));
			filters.Add(new Association(Union.And, NodeIdentity.Invoke(host), TypeMetadataFormal.Invoke(PeerPairHost.Invoke(member)), Equate.In, method));
		}
		return filters;
	}
}
