/*
 * Builds sorted working lists from a transfer's origin entries and legend symbols, and orders row
 * changes. ParseLegend has to run before any symbol lookup. It rebuilds both lists, copies each
 * symbol's operation from the origin it names, and leaves the legend in the order ResolveKey
 * searches. Lookups binary-search those lists and throw when a key is absent.
 */
namespace Ledger;

public sealed class Transaction2 : IResourceSource, ITransferRecord<IEnumerable<IKeyValueEntry>, IEnumerable<IOrdinalEntry>, IEnumerable<IRowChange>>
{
    private string? _txId;
    private string? _tnId;
    private DateTime _effective;
    private string? _statement;
    private IEnumerable<IKeyValueEntry>? _origins;
    private IEnumerable<IOrdinalEntry>? _legend;
    private IEnumerable<IRowChange>? _instances;
    private KeySymbolComparer? _symbolComparer;
    private IntKeyComparer? _originComparer;
    /// <summary>
    /// Every ParseLegend call rebuilds these lists, and binary-search insertion keeps them sorted.
    /// Lookups read whatever the last call left, which is empty until the first call.
    /// </summary>
    private List<IKeyValueEntry> _cores = new();
    private List<IOrdinalEntry> _legends = new();
    /// <summary>
    /// Only ResolveSymbol sets this, on its first call. Later calls go straight to the key search.
    /// </summary>
    private bool _resolve;
    
    public Transaction2(string transferId, string tenantId, DateTime effective, string statement, IEnumerable<IKeyValueEntry> origins, IEnumerable<IOrdinalEntry> legend, IEnumerable<IRowChange> instances, int readHash = 0, string id8 = "IDENTITY")
    {
        TransferId = transferId;
        TenantId = tenantId;
        Effective = effective;
        Statement = statement;
        Origins = origins;
        Legend = legend;
        Instances = instances;
        ReadHash = readHash;
        LinearId8 = id8;
    }

    #region ISet

    public string TransferId
    {
        get => _txId!;
        set => _txId = value;
    }

    public string TenantId
    {
        get => _tnId!;
        set => _tnId = value;
    }

    public DateTime Effective
    {
        get => _effective;
        set => _effective = value;
    }

    public string Statement
    {
        get => _statement!;
        set => _statement = value;
    }
    
    #endregion

    #region IMap

    public IEnumerable<IKeyValueEntry> Origins
    {
        get => _origins!;
        set => _origins = value;
    }

    public IEnumerable<IOrdinalEntry> Legend
    {
        get => _legend!;
        set => _legend = value;
    }
    
    public IEnumerable<IRowChange> Instances
    {
        get => _instances!;
        set => _instances = value;
    }


    #endregion

    #region Hyperized

    public static int PcrHash => EmbeddedData.ReadInt32(9716);
    public int ReadHash { get; }
    public string LinearId8 { get; }

    #endregion

    #region Helpers

    /// <summary>
    /// Each sequence is copied into a list once to count it. The array length and the slot for each
    /// count are read from EmbeddedData at run time, so a caller must use those same positions.
    /// </summary>
    public int[] Stats
    {
        // ReSharper disable PossibleMultipleEnumeration
        get
        {
            var cores = Origins.ToList();
            var legend  = Legend.ToList();
            var instances = Instances.ToList();
            var results = new int[EmbeddedData.ReadInt32(9720)];
            results[EmbeddedData.ReadInt32(9724)] = cores.Count;
            results[EmbeddedData.ReadInt32(9728)] = legend.Count;
            results[EmbeddedData.ReadInt32(9732)] = instances.Count;
            return results;
        }
    }

    /// <summary>
    /// Indexes the origins and the legend, fills each legend entry's operation from its origin
    /// and returns the legend sorted by key.
    /// </summary>
    public IEnumerable<IOrdinalEntry> ParseLegend()
    {
        // Starting from fresh lists means a second call reparses the current Origins and Legend
        // instead of reporting every key as a duplicate.
        _cores = new List<IKeyValueEntry>();
        _legends = new List<IOrdinalEntry>();
        
        foreach (var core in Origins)
        {
            // Zero can't be a real origin key, because a legend entry with origin 0 is treated
            // below as having no origin.
            if (core.Key == 0)
                throw new Exception("Zero Origin detected");
            
            AddOrigin(core);
        }

        foreach (var symbol in Legend)
        {
            if (symbol.Key == 0)
                throw new Exception("Zero Symbol Key in Legend detected");
            
            AddLegend(symbol);
        }
        
        // This runs only after every origin is indexed, so each lookup sees the full sorted list.
        // A symbol naming an origin key that is missing from Origins throws instead of getting a
        // blank operation.
        foreach (var legend in _legends)
        {
            var taxonId = string.Empty;
            // For example, a symbol with origin 7 takes the Operation of the origin keyed 7, while
            // origin 0 keeps the empty string.
            if (legend.Origin != 0)
                taxonId = GetOriginByKey(legend.Origin).Value;

            legend.Reconcile(taxonId);
        }

        // Insertion kept the list in Symbol's own order. This sort puts it in KeySymbolComparer
        // order, which is the order ResolveKey searches with.
        _legends.Sort(new KeySymbolComparer());
        _legends.TrimExcess();

        return _legends;
    }

    public IOrdinalEntry ResolveSymbol(int key)
    {
        if (_resolve)
            return ResolveKey(key);
        
        var handle = Legend;
        _resolve = true;
        return ResolveKey(key);
    }

    /// <summary>
    /// The new symbol copies the donor's key, origin and suffixes and takes only the subject from
    /// the caller.
    /// </summary>
    public IOrdinalEntry Transform(IOrdinalEntry donor, string subject) => new Symbol(donor.Key, donor.Origin, subject, donor.Ordinal);

    /// <summary>
    /// Only the donor's origin survives. The remaining register-entry arguments are fixed.
    /// </summary>
    public IKeyValueEntry Transform(IKeyValueEntry donor, string value) => new RegisterEntry(donor.Key, value, 0, "IDENTITY");

    private void AddOrigin(IKeyValueEntry item)
    {
        _originComparer ??= new IntKeyComparer();
        
        // BinarySearch returns the complement of the insertion point when the key is absent. With
        // keys 3 and 9, a new key 5 gives -2, so ~index inserts it at 1 and the list stays sorted.
        // A non-negative result means the key already exists.
        var index = _cores.BinarySearch(item, _originComparer);
        if (index < 0)
        {
            _cores.Insert(~index, item);
            return;
        }

        throw new Exception($"Duplicate Origin Key detected: {item.Key}");
    }
    
    private IKeyValueEntry GetOriginByKey(int key)
    {
        _originComparer ??= new IntKeyComparer();
        
        // The probe carries only the key. It is matched using the same comparer that AddOrigin
        // inserted with, so the search follows the list's order.
        var item = new RegisterEntry(key);
        var index = _cores.BinarySearch(item, _originComparer);

        if (index < 0)
            throw new Exception($"Origin Key '{key}' not found in Origins");
        
        return _cores[index];
    }
    
    private void AddLegend(IOrdinalEntry symbol)
    {
        // A copy is stored, so filling Operation later changes the copy and not the caller's
        // entry.
        var candidate = new Symbol(symbol.Key, symbol.Origin, symbol.Subject, symbol.Ordinal);
        var index = _legends.BinarySearch(candidate);

        if (index < 0)
        {
            _legends.Insert(~index, candidate);
            return;
        }

        throw new Exception($"Duplicate Symbol Key '{symbol.Key}' detected");
    }

    private IOrdinalEntry ResolveKey(int key)
    {
        _symbolComparer ??= new KeySymbolComparer();
        
        // Before ParseLegend has run, the list is empty, so every key ends in the not-found
        // exception.
        var candidate = new Symbol(key);
        var index = _legends.BinarySearch(candidate, _symbolComparer);

        if (index < 0)
            throw new Exception($"Symbol Key '{key}' not found in Legend");
        
        return _legends[index];
    }
    #endregion
}


public sealed class Instance : IRowChange, IComparable, IComparable<IRowChange>
{
    private int _origin;
    private string? _operation;
    private IEnumerable<IKeyValueEntry>? _cells;
    
    public Instance (int origin, string operation, IEnumerable<IKeyValueEntry> cells, int readHash = 0, string id8 = "IDENTITY")
    {
        Origin = origin;
        Operation = operation;
        Cells = cells;
        ReadHash = readHash;
        LinearId8 = id8;
    }

    #region Cores
    public int Origin
    {
        get => _origin;
        set => _origin = value;
    }

    public string Operation
    {
        get => _operation!;
        set => _operation = value;
    }

    public IEnumerable<IKeyValueEntry> Cells
    {
        get => _cells!;
        set => _cells = value;
    }
    
    #endregion

    #region Hyperized
    
    public static int PcrHash => EmbeddedData.ReadInt32(9792);
    public int ReadHash { get; }
    public string LinearId8 { get; }
    
    #endregion

    #region Comparer

    public int CompareTo(object? value)  
    {  
        // A null value sorts before every instance.
        if (value == null)
            return 1;

        if (value is not IRowChange instance)
            throw new ArgumentException("Argument must be an IInstance");

        return CompareTo(instance);  
    }  
    
    public int CompareTo(IRowChange? other)     
    {  
        if(other != null)
        { 
            var a = Origin;
            // Only Origin is compared. Two changes with the same origin but different operations
            // or cells therefore compare as equal.
            return a.CompareTo(other.Origin);
        }

        return 1;
    }  
    
    #endregion
}
