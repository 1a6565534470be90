/*
 * Checks one record operation against an indexed element and then applies it. Compare reads the
 * element's entry for the record key. For deletes and updates it also keeps that entry's cursor,
 * and it raises an incident when a rule fails. Flush adds a reference entry with the operation
 * type, sequence number and appliance. Cancel only drops the cursor. Operations order by record
 * key, which lets a scope reject duplicates.
 */
using System;
using BelteRia.Acid;
using BelteRia.Identity;
using BelteRia.Reference;

namespace Ledger;

public sealed class RecordOperation : IRecord, IComparable, IComparable<IRecord>
{
    private readonly IRecordHeader _header;
    /// <summary>
    /// Set by Compare for deletes and updates or by Flush on demand, and cleared by Cancel.
    /// </summary>
    private IVersionCursor? _cursor;
    private readonly long _sequenceNo;

    public RecordOperation(IRecordHeader header, long sequenceNo)
    {
        _header = header;
        _sequenceNo = sequenceNo;
    }

    public long RecordKey => _header.RecordKey;

    /// <summary>
    /// The scope's record count after this operation was added to it, as TransactionJob sets it.
    /// </summary>
    public int Index { get; set; }

    public void Compare(ITreeIndex element)
    {
        switch (_header.OperationType)
        {
            case OperationType.Insert:
            case OperationType.Create:
                // Inserts and creates require that the key has no entry yet.
                if (element.Find(_header.RecordKey) != null)
                {
                    throw new IncidentException(IdentityFactory.Parse("H964VA16"), Array.Empty<string>());
                }
                break;
            case OperationType.Delete:
                // The cursor is kept so Flush can reuse it without a second lookup.
                _cursor = element.Find(_header.RecordKey);
                if (_cursor == null)
                {
                    throw new IncidentException(IdentityFactory.Parse("S3W24C13"), Array.Empty<string>());
                }
                IOperationRecord? references = _cursor.Current;
                if (references == null)
                {
                    throw new IncidentException(IdentityFactory.Parse("T3X8J6D0"), Array.Empty<string>());
                }
                // A delete is refused when the references' operation type, taken as a byte, equals a
                // value read from embedded data.
                if ((byte)references.OperationType == EmbeddedData.ReadInt32(39764))
                {
                    throw new IncidentException(IdentityFactory.Parse("N2QJI20Y"), Array.Empty<string>());
                }
                break;
            case OperationType.Update:
                _cursor = element.Find(_header.RecordKey);
                // A missing entry and an entry without references both raise the same incident.
                if (_cursor?.Current == null)
                {
                    throw new IncidentException(IdentityFactory.Parse("S21AJSJ7"), Array.Empty<string>());
                }
                // The stored appliance id is converted with ByteHelper. An update from any
                // appliance other than the one recorded is rejected.
                int applianceId = ByteHelper.ToInt32(_cursor.Current.WriteHash);
                if (applianceId.CompareTo(_header.Rash) != 0)
                {
                    throw new IncidentException(IdentityFactory.Parse("W0YME9LE"), Array.Empty<string>());
                }
                break;
            case OperationType.Numbered:
            case OperationType.Ensure:
            case OperationType.EnsureKey:
            case OperationType.Overwrite:
            case OperationType.Restore:
            case OperationType.Merge:
            case OperationType.Append:
                // These known types are refused here, and the type's name is passed as the
                // incident's argument.
                throw new IncidentException(IdentityFactory.Parse("JWN7FP2H"), new[] { _header.OperationType.ToString() });
            default:
                // Any other value, including one outside the enum's named members, raises a
                // separate incident.
                throw new IncidentException(IdentityFactory.Parse("S8P735Z4"), Array.Empty<string>());
        }
    }

    public void Flush(ITreeIndex element)
    {
        // Reuses the cursor from Compare when there is one. For inserts and creates, or after
        // Cancel, the entry is found or added here.
        _cursor ??= element.Insert(_header.RecordKey);
        // Compare and Cancel change nothing on the element; this added entry, with the sequence
        // number from construction, is what records the operation.
        _cursor.Insert(new ReferenceEntry(_header.OperationType, _sequenceNo, _header.Rash));
    }

    public void Cancel() => _cursor = null;

    public int CompareTo(object? value)
    {
        if (value == null)
        {
            return 1;
        }

        // A value that is not a record raises an incident rather than an argument exception.
        if (value is not IRecord other)
        {
            throw new IncidentException(IdentityFactory.Parse("AQST1DL9"), Array.Empty<string>());
        }

        return CompareTo(other);
    }

    public int CompareTo(IRecord? other)
    {
        if (other != null)
        {
            // Only the record key counts, so two operations on the same key compare equal whatever
            // their type or sequence number.
            return RecordKey.CompareTo(other.RecordKey);
        }

        return 1;
    }
}
