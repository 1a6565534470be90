/*
 * Keeps one value's operation records in a list ordered by their default comparison, so every
 * lookup can use BinarySearch and a record's position (first, last, neighbour) carries meaning.
 * Records enter only through Discard, which inserts at the sorted position and refuses duplicates.
 * GetOperations and GetSegments ask each record's Record2() to judge it, while TryGetSegment,
 * IsDue and CanRun answer from where the record sits and from its neighbours' owner values. Reset
 * and Commit act on the whole list, and the wrapped value supplies the label and byte count that
 * CultureComparer2 and Count use.
 */
using System.Collections.ObjectModel;
using System.Globalization;

namespace Ledger;

public sealed class RecordIndex2<T> : IRecordSource, IValueSource<T>
{
    /// <summary>
    /// Set only by the public constructor; the internal one leaves it null, so GetConnector then
    /// returns null.
    /// </summary>
    private readonly IContractNode value;
    private readonly T? dotnet_value;
    /// <summary>
    /// Kept sorted at all times; the position-based checks below rely on that order.
    /// </summary>
    private List<IOperationBatch> intersect_records;

    internal RecordIndex2(T? value)
    {
        dotnet_value = value;
        // Initial capacity comes from stored data; the list still starts empty.
        intersect_records = new(EmbeddedData.ReadInt32(38552));
    }

    public RecordIndex2(IContractNode value)
    {
        // Rejects null, so an instance built here always has a connector; dotnet_value stays at
        // default(T), which for a reference or nullable T makes GetLabel return null and Count
        // fall back to its stored number.
        this.value = value ?? throw new ArgumentNullException("field", "Required field");
        intersect_records = new();
    }

    public IContractNode? GetConnector() => value;

    public string? GetLabel()
    {
        if (dotnet_value is null) return null;
        else return dotnet_value.ToString()!;
    }

    public void Discard(IOperationBatch intersect_record)
    {
        // BinarySearch returns the index when found, or the bitwise complement of the insertion
        // point: a record belonging between entries 0 and 1 gives ~1 = -2, and ~index restores 1.
        var index = intersect_records.BinarySearch(intersect_record);
        // false : not found
        if (index < 0)
        {
            intersect_records.Insert(~index, intersect_record);
        }
        // true : found
        else throw new Exception($"Intersect Record {intersect_record.Sequence()} already exists");
    }

    public IEnumerable<IOperationBatch> GetOperations(ITransactionRecord mapping)
    {
        // Builds a fresh collection on each call, in list order, so the result can be empty but
        // never null.
        var records = new Collection<IOperationBatch>();
        foreach (var records_item in intersect_records)
        {
            if (records_item.Record2().CanRun(records_item, TransactionRecordCounter.Invoke(mapping)))
            {
                records.Add(records_item);
            }
        }
        return records;
    }

    public IEnumerable<IQuotaRecord> GetSegments(BindPath value)
    {
        var mappings = new Collection<IQuotaRecord>();
        foreach (var records_item in intersect_records)
        {
            if (records_item.Record2().TryGetSegment(records_item, value, out var mapping))
            {
                mappings.Add(mapping);
            }
        }
        return mappings;
    }

    public bool TryGetSegment(IOperationBatch record, BindPath value, out IQuotaRecord mapping)
    {
        // The out value is assigned first, so it is set on every return path, including the early
        // true and the throws.
        mapping = new RecordBound(record, BindPathOuter.Invoke(value));
        var records_count = intersect_records.Count;
        var record_long = TransactionRecordCounter.Invoke(record.Owner());
        // A record with this operation byte succeeds before the membership check, so it need not
        // be in the list.
        if ((byte)record.Operation() == EmbeddedData.ReadInt32(38336)) return true;
        var record_index = intersect_records.BinarySearch(record);

        // record not exist in records
        if (record_index < 0)
        {
            var identity = IdentityFactory.Create("KP85IYFO");
            var exception = new IncidentException(identity, new[] { record.Sequence().ToString() });
            throw exception;
        }

        // Within this branch BindPathUpper selects one of three sub-cases, each deciding from the
        // record's position: the only or last record compares its own owner value, any other
        // defers to a neighbour. With three records and record_index 1, the following-record check
        // asks whether record 2's owner value exceeds BindPathLower.
        if (BindPathLower.Invoke(value) > EmbeddedData.ReadInt32(38356))
        {
            if (BindPathUpper.Invoke(value) < EmbeddedData.ReadInt32(38360))
            {
                // if has exactly one record, then other field only can intersect to this record
                if (records_count == 1)
                {
                    return record_long > BindPathLower.Invoke(value);
                }
                // if is exactly the last record, then other field also only can intersect to this record
                else if (record_index == (records_count - 1))
                {
                    return record_long > BindPathLower.Invoke(value);
                }
                // then other field only can intersect with the following record
                else return TransactionRecordCounter.Invoke(intersect_records[record_index + 1].Owner()) > BindPathLower.Invoke(value);
            }
            else if (BindPathUpper.Invoke(value) > EmbeddedData.ReadInt32(38384))
            {
                // if is inclusive
                if (BindPathAsWas.Invoke(value))
                {
                    // if has exactly one record, then other field only can intersect to this record
                    if (records_count == 1)
                    {
                        return record_long < BindPathUpper.Invoke(value);
                    }
                    // if is exactly the first record, then other field also only can intersect to this record
                    else if (record_index == 0)
                    {
                        return record_long < BindPathUpper.Invoke(value);
                    }
                    // then other field only can intersect with the previous record
                    else return TransactionRecordCounter.Invoke(intersect_records[record_index - 1].Owner()) < BindPathUpper.Invoke(value);
                }
                // if is exactly the last record, then other field also only can intersect to this record
                if (record_index == records_count - 1)
                {
                    // Without the inclusive flag only the last record can succeed, compared
                    // against BindPathOuter rather than BindPathUpper.
                    return record_long > BindPathOuter.Invoke(value);
                }
                return false;
            }
            else
            {
                if (!BindPathAsWas.Invoke(value))
                {
                    // if is exactly the last record, then other field also only can intersect to this record
                    if (record_index == records_count - 1)
                    {
                        return record_long > BindPathLower.Invoke(value);
                    }
                    return false;
                }
                return record_long > BindPathLower.Invoke(value);
            }
        }

        if (BindPathAsWas.Invoke(value))
        {
            // if has exactly one record, then other field only can intersect to this record
            if (records_count == 1) return record_long > BindPathOuter.Invoke(value);
            // then other field only can intersect with that record or following to record end
            for (var index = 0; index < records_count; index++)
            {
                // Finds the first record whose owner value is at most BindPathUpper while the
                // next one's is above it, or which is last; only that record succeeds. With owner
                // values 10, 20, 30 and BindPathUpper of 25, index 0 fails because 20 is not
                // above 25, index 1 matches, so the result is record_index == 1. If nothing
                // matches, control falls through to the last-record check.
                if (TransactionRecordCounter.Invoke(intersect_records[index].Owner()) <= BindPathUpper.Invoke(value))
                {
                    if (index == (records_count - 1))
                    {
                        return (index == record_index);
                    }
                    else
                    {
                        if (TransactionRecordCounter.Invoke(intersect_records[index + 1].Owner()) > BindPathUpper.Invoke(value))
                        {
                            return index == record_index;
                        }
                    }
                }
            }
        }
        // exactly the last record
        if (record_index == records_count - 1)
        {
            return record_long > BindPathOuter.Invoke(value);
        }
        return false;
    }

    /// <summary>
    /// Only the last record in the list can be due, and only while its owner value is above the
    /// given position; an absent record throws.
    /// </summary>
    public bool IsDue(IOperationBatch record, long value)
    {
        var record_index = intersect_records.BinarySearch(record);
        // record not exist in records
        if (record_index < 0)
        {
            var identity = IdentityFactory.Create("0OVQZ5ZM");
            var exception = new IncidentException(identity, new[] { record.Sequence().ToString() });
            throw exception;
        }
        // if is exactly the last record, then other field value can only intersect to this record
        else if (record_index == (intersect_records.Count - 1))
        {
            return TransactionRecordCounter.Invoke(record.Owner()) > value;
        }
        else return false;
    }

    /// <summary>
    /// Returns the last record without removing it; null when the list is empty.
    /// </summary>
    public IOperationBatch? TakeOperation()
    {
        if (intersect_records.Count == 0) return null;
        var records = intersect_records;
        return records[records.Count - 1];
    }

    public void Reset()
    {
        // Records stay in the list; spare capacity is released, then each record is flushed.
        intersect_records.TrimExcess();
        foreach (var item in intersect_records) item.Flush();
    }

    public void Commit()
    {
        // Replaces the list with a new empty one without flushing the old records, so later
        // Discard calls start from an empty order.
        intersect_records = new();
    }

    public bool CanRun(IOperationBatch intersect_record, long value)
    {
        // With no records there is nothing to search, so membership is not required and only the
        // owner value is compared.
        if (intersect_records.Count == 0) return TransactionRecordCounter.Invoke(intersect_record.Owner()) > value;
        var record_index = intersect_records.BinarySearch(intersect_record);
        // record not exist in records
        if (record_index < 0)
        {
            var identity = IdentityFactory.Create("GP6HK62Y");
            var exception = new IncidentException(identity, new[] { intersect_record.Sequence().ToString() });
            throw exception;
        }
        // is last one
        else if ((intersect_records.Count - 1) == record_index)
        {
            // The last record runs only once its owner value has reached the position and its
            // operation byte matches a stored constant.
            if (TransactionRecordCounter.Invoke(intersect_record.Owner()) <= value)
            {
                return (byte)intersect_record.Operation() == EmbeddedData.ReadInt32(38520);
            }
            return false;
        }
        else if (TransactionRecordCounter.Invoke(intersect_records[record_index + 1].Owner()) > value)
        {
            // A non-last record runs only while the next record's owner value is still above the
            // position, and then only for another stored operation byte.
            return (byte)intersect_record.Operation() == EmbeddedData.ReadInt32(38536);
        }
        // can't guarantee
        else return false;
    }

    public int Count()
    {
        // A present value is measured as the byte count of its text via ByteHelper; a missing one
        // yields a stored fixed number instead.
        if(dotnet_value != null)
        {
            var value = dotnet_value?.ToString();
            // ToString can return null; that case raises IncidentException instead of counting.
            if (value is null) throw new IncidentException(IdentityFactory.Create("WV69G7YV"), Array.Empty<string>());
            return ByteHelper.GetByteCount(value);
        }
        else return EmbeddedData.ReadInt32(38548);
    }

    public T? Produce() => dotnet_value;
}

internal sealed class CultureComparer2 : IComparer<IRecordSource>
{
    private readonly CultureInfo cultureInfo;
    private readonly bool ignoreCase;

    public CultureComparer2(CultureInfo cultureInfo, bool ignoreCase)
    {
        this.cultureInfo = cultureInfo;
        this.ignoreCase = ignoreCase;
    }

    public int Compare(IRecordSource? x, IRecordSource? y)
    {
        // The same reference, including two nulls, compares equal; a single null sorts after any
        // source.
        if (x == y) return 0;
        if (x == null) return 1;
        if (y == null) return -1;
        // Labels come from GetLabel and may be null; string.Compare places a null label before any
        // text and treats two null labels as equal.
        var compare = string.Compare(x.GetLabel(), y.GetLabel(), ignoreCase, cultureInfo);
        return compare;
    }
}
