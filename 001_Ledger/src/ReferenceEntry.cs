/*
 * The operation record that RecordOperation.Flush adds to a version cursor. It keeps the
 * operation type, the sequence number (as the revision key) and the appliance id, stored as
 * bytes in WriteHash, which RecordOperation.Compare reads back with ByteHelper.ToInt32.
 */
using BelteRia.Reference;

namespace Ledger;

public sealed partial class ReferenceEntry : IOperationRecord
{
    public ReferenceEntry(OperationType operationType, long revisionKey, int applianceId)
    {
        OperationType = operationType;
        RevisionKey = revisionKey;
        WriteHash = System.BitConverter.GetBytes(applianceId);
    }

    public OperationType OperationType { get; }

    public long RevisionKey { get; }

    public byte[] WriteHash { get; }
}
