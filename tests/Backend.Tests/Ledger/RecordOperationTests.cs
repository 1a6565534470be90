using System;
using System.Collections.Generic;
using BelteRia.Reference;
using Ledger;
using Xunit;

namespace Backend.Tests.Ledger;

public class RecordOperationTests
{
    private sealed class Cursor : IVersionCursor
    {
        public IOperationRecord? Current { get; set; }
        public void Insert(IOperationRecord version) => Current = version;
    }

    private sealed class Index : ITreeIndex
    {
        private readonly Dictionary<long, Cursor> _cursors = new();
        public IVersionCursor Insert(long recordKey) => _cursors.TryGetValue(recordKey, out var c) ? c : _cursors[recordKey] = new Cursor();
        public IVersionCursor? Find(long recordKey) => _cursors.TryGetValue(recordKey, out var c) ? c : null;
    }

    [Fact]
    public void UpdateIsRefusedFromAnotherApplianceThanTheFlushedInsert()
    {
        var index = new Index();
        var insert = new RecordOperation(new InstructionRecord(7, 3, Array.Empty<byte>(), OperationType.Insert), 1);
        insert.Compare(index);
        insert.Flush(index);

        new RecordOperation(new InstructionRecord(7, 3, Array.Empty<byte>(), OperationType.Update), 2).Compare(index);
        Assert.Throws<IncidentException>(() => new RecordOperation(new InstructionRecord(7, 4, Array.Empty<byte>(), OperationType.Update), 3).Compare(index));
        Assert.Throws<IncidentException>(() => new RecordOperation(new InstructionRecord(7, 3, Array.Empty<byte>(), OperationType.Insert), 4).Compare(index));
    }
}
