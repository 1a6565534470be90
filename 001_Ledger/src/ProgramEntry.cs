/*
 * Caches one program's class entries in a list kept in sorted order, so lookups can use a binary
 * search, plus an unordered log of revision records. Apply is the only method that adds to the
 * list: it inserts each accepted entry at the position a failed BinarySearch reports, then adds a
 * revision record for it. Both FindProgram overloads search that same list, one by id and one by
 * first asking the planner for the revision at a point in time. Catalogs compare by the Key of
 * their ShortId.
 */
using BelteRia.Identity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
namespace Ledger;

public sealed class ProgramEntry(ShortId a): IProgramCatalog2, IComparable, IComparable<IProgramCatalog2> {
    private readonly IRelayService relayService;
    private readonly IQueryPlanner appliance;
    private readonly ShortId programId = a;
    /// <summary>
    /// BinarySearch and Insert both rely on this order, so adding entries anywhere else would break
    /// both lookups.
    /// </summary>
    private readonly List<IProgramEntry> bindings = [];
    private readonly ICollection<ITransactionRecord> revisions = new Collection<ITransactionRecord>();
    private Collection<IProgramDescriptor> contracts = new();

    /// <summary>
    /// Chains to the id-only constructor and also sets the relay service and the planner, which the
    /// time-based lookup reaches through Appliance.
    /// </summary>
    public ProgramEntry(IRelayService a, IQueryPlanner b, ShortId e)
      : this(e) {
        appliance = b;
        relayService = a;
    }

    public IRelayService SchemaCache => relayService;

    public IEnumerable<IProgramEntry> Bindings => bindings;

    public IEnumerable<ITransactionRecord> Revisions => revisions;

    public Collection<IProgramDescriptor> Contracts {
        get => contracts;
        private set => contracts = value;
    }

    public IQueryPlanner Appliance => appliance;

    public ShortId ProgramId => programId;

    /// <summary>
    /// Searches with a probe entry built from the id alone; a miss throws instead of returning
    /// null, unlike the time-based overload.
    /// </summary>
    public IProgramEntry FindProgram(ShortId a) {
        TemporalCacheModel classCache = new TemporalCacheModel(a);
        int num = bindings.BinarySearch(classCache);
        if (num < 0) {
            throw new IncidentException(IdentityFactory.Create("U42I846A"), []);
        }

        return bindings[num];
    }

    /// <summary>
    /// Having no revision at that time throws, but a revision whose entry isn't cached returns
    /// null.
    /// </summary>
    public IProgramEntry? FindProgram(DateTime a) {
        ITransactionRecord record = Appliance.CreateRevision(a, ProgramId);
        if (record == null) {
            throw new IncidentException(IdentityFactory.Create("B81W2TQE"), []);
        }

        TemporalCacheModel classCache = new TemporalCacheModel(IdentityFactory.Create(NameExtractor.Call(record)));
        int num = bindings.BinarySearch(classCache);
        return num >= 0 ? bindings[num] : null;
    }

    /// <summary>
    /// Skips an item when the id check gives a nonzero result, when an equal entry is already
    /// cached, or when an existing entry's marker matches the item's.
    /// </summary>
    public void Apply(IEnumerable<IRevisionedProgram> a) {
        foreach (IRevisionedProgram item in a) {
            ShortId currentId = ProgramId;
            if (ShortIdCompareTo.Invoke(ref currentId, RevisionedProgramProgramId.Call(item)) is not 0) {
                continue;
            }

            TemporalCacheModel entry = new TemporalCacheModel(this, MetaRevisionConverter.Call(item));
            int num = bindings.BinarySearch(entry);
            // A non-negative result means an equal entry is already in the list.
            if (0 <= num) {
                continue;
            }

            // Attaching and registering contracts happen before the marker scan, so they also run
            // for items the scan then rejects.
            entry.Attach(ProgramId);
            ContractRegistry.Invoke(this, entry.GetLinks());
            bool isNew = true;
            // The scan doesn't stop at the first match; a match anywhere in the list rejects the
            // item.
            foreach (IProgramEntry existing in bindings) {
                if (ProgramEntryRevised.Call(existing) == TransactionRecordCounter.Call(MetaRevisionConverter.Call(item))) {
                    isNew = false;
                }
            }

            if (!isNew) {
                continue;
            }

            // ~num is the sorted insert position, e.g. a search result of -3 gives index 2.
            bindings.Insert(~num, entry);
            revisions.Add(ProgramEntryRevision.Call(entry));
        }
    }

    /// <summary>
    /// Null sorts before this entry, and any object that isn't a catalog throws.
    /// </summary>
    public int CompareTo(object? value) {
        if (value == null) {
            return 1;
        }

        if (value is not IProgramCatalog2 catalog) {
            throw new ArgumentException("Argument must implement IProgramCache");
        }

        return CompareTo(catalog);
    }

    /// <summary>
    /// A null other sorts first; otherwise the sign follows the comparison of the two ShortId keys.
    /// </summary>
    public int CompareTo(IProgramCatalog2? other) {
        if (other != null) {
            ShortId id = ProgramId;
            ShortId id2 = ProgramCatalog2ProgramId.Call(other);
            return id.Key.CompareTo(id2.Key);
        }

        return 1;
    }
}
