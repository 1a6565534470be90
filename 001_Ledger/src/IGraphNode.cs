/*
 * Describes a graph node with its element, identifiers and flags, and splits its references into
 * inbound, outbound and orphaned, with snapshot, contract lookup, link assignment and a resolution
 * check.
 */
namespace Ledger;

using System.Collections.Generic;
using BelteRia.Identity;

public interface IGraphNode
{
	int Ordinal { get; }

	bool Principal { get; }

	string Namespace { get; }

	string Formal { get; }

	IElement Element { get; }

	ShortId DiscoveryId { get; }

	ShortId TransactionId { get; }

	bool Partial { get; }

	bool Proxy { get; }

	IEnumerable<ITypeMetadata> Links { get; }

	ICollection<IReferenceInfo> Inbound { get; }

	ICollection<IReferenceInfo> Outbound { get; }

	ICollection<IReferenceInfo> OutboundC { get; }

	/// <summary>
	/// Maps each orphaned reference to its orphan state.
	/// </summary>
	IDictionary<IReferenceInfo, OrphanKind> Orphans { get; }

	/// <summary>
	/// Values are nullable, so a key may be present with no reference.
	/// </summary>
	IDictionary<string, IReferenceInfo?> Inward { get; }

	/// <summary>
	/// Nullable result: the child id may not be found.
	/// </summary>
	IReferenceInfo? FindChild(ShortId id);

	IDocumentNode BuildSnapshot();

	IProgramDescriptor GetContract();

	void Assign(IDictionary<string, ICollection<IReferenceInfo>> links);

	bool IsResolved();
}
