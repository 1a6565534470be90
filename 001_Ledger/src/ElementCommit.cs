/*
 * Groups the record operations queued against one indexed element, which a program key and an
 * element key identify. Records stay sorted by record key, so a second operation on a key already
 * queued is rejected when it is added. Flush applies every queued record to the element, and
 * Cancel makes each record drop its cursor. Scopes sort by program key, then by element key.
 */
using System;
using System.Collections.Generic;
using BelteRia.Identity;
using BelteRia.Acid;

namespace Ledger;

public sealed class ElementCommit : IElementScope, IComparable, IComparable<IElementScope>
{
    private readonly long _programKey;
    private readonly long _elementKey;
    private readonly ITreeIndex _element;
    /// <summary>
    /// Kept in ascending record-key order, because the binary search in Concurrency depends on that
    /// order.
    /// </summary>
    private readonly List<IRecord> _records = new List<IRecord>();

    public ElementCommit(long programKey, long elementKey, ITreeIndex element)
    {
        _programKey = programKey;
        _elementKey = elementKey;
        _element = element;
    }

    public long ProgramKey => _programKey;
    public long ElementKey => _elementKey;
    public ITreeIndex Element => _element;
    public int Index => _records.Count;

    public void Concurrency(IRecord concurrent)
    {
        // The search uses the records' own comparison, which looks only at the record key, so a
        // hit means this key is already queued here.
        int index = _records.BinarySearch(concurrent);
        if (index >= 0)
        {
            throw new IncidentException(IdentityFactory.Parse("U563AOJK"), Array.Empty<string>());
        }

        // A miss returns the complement of the insertion point. With keys 3 and 7 and a new key of
        // 5, the search returns -2, and ~-2 is 1, so 5 goes between them.
        _records.Insert(~index, concurrent);
    }

    public void Flush()
    {
        foreach (IRecord record in _records)
        {
            record.Flush(Element);
        }
    }

    public void Cancel()
    {
        foreach (IRecord record in _records)
        {
            record.Cancel();
        }
    }

    public int CompareTo(object? value)
    {
        // Null sorts before any scope.
        if (value == null)
        {
            return 1;
        }

        if (value is IElementScope other)
        {
            return CompareTo(other);
        }

        throw new Exception("Argument must implement ICommit");
    }

    public int CompareTo(IElementScope? other)
    {
        if (other == null)
            return 1;

        // Program key decides first and element key breaks ties, so (1,9) sorts before (2,0).
        int compare = ProgramKey.CompareTo(other.ProgramKey);
        if (compare == 0)
        {
            return ElementKey.CompareTo(other.ElementKey);
        }
        return compare;
    }
}
