/*
 * Pairs one appliance identifier with its mount records and orders such pairs by the identifier's
 * key alone, with the untyped comparison narrowing its argument and forwarding to the typed one.
 */
#nullable enable
using System;
using System.Collections.Generic;
using BelteRia.Identity;

namespace Ledger;

internal sealed class ApplianceAllocation : IApplianceAllocation, IComparable, IComparable<IApplianceAllocation>
{
	public ApplianceAllocation(ShortId applianceId, IEnumerable<IMountRecord> allocations)
	{
		ApplianceId = applianceId;
		// The sequence is stored as passed and is never enumerated here.
		Allocations = allocations;
	}

	public ShortId ApplianceId { get; }
	public IEnumerable<IMountRecord> Allocations { get; }

	public int CompareTo(object? value)
	{
		// A null argument returns an integer read from embedded data instead of a computed
		// comparison.
		if (null == value)
			return EmbeddedData.ReadInt32(15360);
		var allocation = value as IApplianceAllocation;
		// Any non-null value that does not implement IApplianceAllocation throws instead of
		// comparing.
		if (null == allocation)
			throw new ArgumentException("Argument must implement IInsulation");
		return CompareTo(allocation);
	}

	public int CompareTo(IApplianceAllocation? other)
	{
		if (null == other)
			return EmbeddedData.ReadInt32(15364);
		var id = ApplianceId;
		ref readonly var key = ref id.Key;
		var otherId = other.ApplianceId;
		// Allocations play no part in ordering, so two records whose keys are equal compare as
		// zero whatever they mount.
		return key.CompareTo(otherId.Key);
	}
}
