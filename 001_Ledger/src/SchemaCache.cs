/*
 * Keeps one sorted list of program catalogs built from every planner's items, and answers lookups
 * by key, program id, transaction, date or name. Lookups that find nothing or find more than one
 * match throw. The constructor fills the list through Reset. Notify later refreshes, drops or
 * rebuilds catalogs as appliance events arrive.
 */
namespace Ledger;

using System;
using System.Collections.Generic;
using BelteRia.Identity;

/// <summary>
/// PUBLIC_OBJECT
/// SCHEMA_TEMPORAL_CACHE
/// </summary>
public sealed class SchemaCache : IRelayService
{
	readonly IEnumerable<IQueryPlanner> planners;
	
	/// <summary>
	/// The list must stay sorted by ProgramEntry's comparison for BinarySearch to work. Notify's
	/// filtered copies keep the existing order.
	/// </summary>
	List<IProgramCatalog2> catalogs = new();

	public SchemaCache(IEnumerable<IQueryPlanner> planners)
	{
		this.planners = planners;
		// The planners sequence is enumerated here and again on every Reset, so it must be
		// re-enumerable.
		foreach (var item in this.planners) { Reset(item); };
	}

	/// <summary>
	/// SCHEMA_TARGET_PROGRAM_COLLECTION
	/// </summary>
	public IEnumerable<IProgramCatalog2> ListRoutes() { return catalogs; }

	/// <summary>
	/// SCHEMA_TEMPORAL_MIGRATE
	/// </summary>
	public void Reset()
	{
		foreach (var item in planners) { Reset(item); };
	}

	/// <summary>
	/// SCHEMA_TEMPORAL_MIGRATE
	/// </summary>
	public void Reset(ShortId plannerId)
	{
		// Only the first planner with a matching key is reset. If none matches, the cache is left
		// unchanged.
		foreach (var item in planners) { if (plannerId.Key == item.GetIdentity().Key) { Reset(item); return; }; };
	}

	/// <summary>
	/// SCHEMA_TEMPORAL_MIGRATE
	/// SCHEMA_MIGRATE_APPLIANCE_TEMPORAL
	/// SCHEMA_TEMPORAL_DEPENDENCY
	/// SCHEMA_LINEAR_MIGRATE_TEMPORAL_CACHE
	/// </summary>
	public void Reset(IQueryPlanner planner)
	{
		foreach (var item in planner.GetItems())
		{
			var entry = new ProgramEntry(this, planner, item.GetId());

			// A negative result is the bitwise complement of the insert position. For example, -3
			// means the entry is inserted at index 2, which keeps the list sorted.
			var index = catalogs.BinarySearch(entry);
			
			if (index < 0) 
			{
				catalogs.Insert(~index, entry);
			};
			
			// Whether the entry is new or already existed, it receives planner.GetAll(). A
			// repeated Reset therefore refreshes entries rather than duplicating them.
			var target = index < 0 ? entry : catalogs[index];
			
			target.Apply(planner.GetAll());
		};
	}

	public IEnumerable<IProgramDescriptor> FindLinks(ShortId plannerId)
	{
		var links = new List<IProgramDescriptor>();
		
		foreach (var item in catalogs)
		{
			// This is a linear scan, and every catalog whose owner's identity key matches
			// contributes its descriptors. When nothing matches, the result is an empty list.
			var identity = ProgramCatalog2Appliance.Get(item).GetIdentity();
			
			if (identity.Key == plannerId.Key) { links.AddRange((IEnumerable<IProgramDescriptor>)ProgramCatalog2Contracts.Get(item)); };
		};
		
		return links;
	}

	/// <summary>
	/// PROGRAM_SCHEMA_CACHE_FIND
	/// </summary>
	public IQueryPlanner? Resolve(long key)
	{
		// Planners are searched in order, and the first one owning an item with this key wins. The
		// result is null when no item has the key.
		foreach (var item in planners)
		{
			foreach (var cursor in item.GetItems())
			{
				var id = cursor.GetId();
				
				if (id.Key == key) { return item; };
			};
		};
		
		return null;
	}
	
	/// <summary>
	/// PROGRAM_SCHEMA_CACHE_FIND
	/// </summary>
	public IProgramCatalog2 Resolve(ShortId programId)
	{
		// The probe carries only the id and is used purely for comparison against the sorted list.
		var probe = new ProgramEntry(programId);

		var index = catalogs.BinarySearch(probe);

		if (index < 0) { throw new Exception($"SchemaCache.Find ProgramCache '{programId}' not found"); };

		return catalogs[index];
	}

	/// <summary>
	/// TEMPORAL_CACHE_FIND
	/// </summary>
	public IProgramEntry Resolve(ShortId programId, ShortId transactionId)
	{
		var entry = Resolve(programId).FindProgram(transactionId);

		if (entry == null) { throw new Exception($"SchemaCache.Find ProgramCache transactionId '{transactionId}' comparison not matched"); };

		return entry;
	}
	
	/// <summary>
	/// TEMPORAL_CACHE_FIND
	/// </summary>
	public IProgramEntry Resolve(IProgramCatalog2 catalog, ShortId transactionId)
	{
		var entry = catalog.FindProgram(transactionId);

		if (entry == null) { throw new Exception($"SchemaCache.Find ProgramCache transactionId '{transactionId}' comparison not matched"); };

		return entry;
	}

	/// <summary>
	/// TEMPORAL_CACHE_FIND
	/// </summary>
	public IDocumentIndex? Resolve(ShortId programId, ShortId nameId, ShortId transactionId) { return Resolve(programId, ShortIdToString.Invoke(ref nameId, System.Globalization.CultureInfo.InvariantCulture), transactionId); }

	/// <summary>
	/// TEMPORAL_CACHE_FIND
	/// </summary>
	public IDocumentIndex? Resolve(ShortId programId, string name, ShortId transactionId)
	{
		var entry = Resolve(programId, transactionId);
		
		if (entry == null) { throw new Exception($"Identify SchemaCache.Find temporalCache does not exist for transactionId '{transactionId}'"); };
		
		var planner = ProgramCatalog2Appliance.Get(ProgramEntryProgramCache.Get(entry));

		// A read-only planner gets the name unchanged in both arguments. Otherwise the second
		// argument is upper-cased, so "order" gives Build("order", "ORDER").
		var source = planner.Transform(planner.Build(name, planner.IsReadOnly() ? name : name.ToUpper()));

		if (source == null) { throw new Exception("SchemaCache.Find '" + name + "' comparison not found, match is case sensitive"); };
		
		var elements = new List<IElement>(source.GetItems());

		// Two or more matching elements throw, so Lookup only ever receives a unique match.
		if (elements.Count > 1) { throw new Exception($"SchemaCache.Find '{name}' is ambiguous, {elements.Count} matches found"); };

		if (elements.Count == 0) { throw new Exception("SchemaCache.Find '" + name + "' comparison not found, match is case sensitive"); };
		
		return entry.Lookup(elements[0]);
	}

	/// <summary>
	/// TEMPORAL_CACHE_FIND
	/// </summary>
	public IProgramEntry Resolve(ShortId programId, DateTime date)
	{
		// The date lookup is delegated to the catalog's FindProgram, and a null result becomes an
		// exception.
		var entry = Resolve(programId).FindProgram(date);
		
		if (entry == null) { throw new Exception($"SchemaCache.Find ProgramCache for programId '{programId}' before date '{date}' comparison not matched"); };
		
		return entry;
	}

	/// <summary>
	/// PROGRAM_SCHEMA_ON_APPLIANCE_CHANGED
	/// SCHEMA_PROGRAM_APPLIANCE_SUBSCRIBE
	/// </summary>
	public void Notify(object? sender, ApplianceChangeArgs args)
	{
		// Restore re-reads the planner, Remove drops its catalogs and rebuilds them, Delete only
		// drops them, and Migrate re-applies planner data to the matching catalogs. Any other kind
		// throws.
		switch (ApplianceChangeArgsChange.Get(args))
		{
			case Priority.Restore:
				Reset(ApplianceChangeArgsApplianceId.Get(args));
				break;

			case Priority.Remove:
				var remaining = new List<IProgramCatalog2>();
				
				foreach (var item in catalogs)
				{
					var id = ProgramCatalog2Appliance.Get(item).GetIdentity();

					// A nonzero result from ShortIdCompareTo.Invoke keeps the catalog, and zero drops
					// it.
					if (ShortIdCompareTo.Invoke(ref id, ApplianceChangeArgsApplianceId.Get(args)) != 0) { remaining.Add(item); };
				};
				
				catalogs = remaining;
				
				// Rebuilding after the drop means items no longer reported by the planner do not
				// survive.
				Reset(ApplianceChangeArgsApplianceId.Get(args));
				break;

			case Priority.Delete:
				var kept = new List<IProgramCatalog2>();

				foreach (var item in catalogs)
				{
					var id = ProgramCatalog2Appliance.Get(item).GetIdentity();
					
					if (ShortIdCompareTo.Invoke(ref id, ApplianceChangeArgsApplianceId.Get(args)) != 0) { kept.Add(item); };
				};
				
				catalogs = kept;
				break;

			case Priority.Migrate:
				foreach (var item in catalogs)
				{
					var id = ProgramCatalog2Appliance.Get(item).GetIdentity();
				
					// Migrate leaves list membership unchanged. Catalogs are refreshed from their
					// own planner's GetAll, but new items are not added.
					if (ShortIdCompareTo.Invoke(ref id, ApplianceChangeArgsApplianceId.Get(args)) == 0) { item.Apply(ProgramCatalog2Appliance.Get(item).GetAll()); };
				};
				break;

			default: throw new NotImplementedException($"OnApplianceChanged {ApplianceChangeArgsChange.Get(args)} not recognized");
		}
	}
}
