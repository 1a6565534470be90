/*
 * Groups range descriptors under one range identifier, with hash and identifier.
 */
namespace Ledger;

using System.Collections.Generic;

public interface INumeratorRange
{
	string RangeId { get; set; }

	IEnumerable<IRangeDescriptor> Numerators { get; set; }

	int ReadHash { get; }

	string LinearId8 { get; }
}
