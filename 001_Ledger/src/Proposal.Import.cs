/*
 * A proposal as the import summary ApiRouter.Write reads (see ReferenceReader): its program
 * and discovery ids are the program and the element of the import; the rows added to it are its
 * content, deposited as a Transaction2 (the resource source a writer is fed from) whose statement
 * is the program's name. The key/serial and temporal settings are counters like the others, zero
 * unless a caller sets them.
 */
using System;
using System.Collections.Generic;
using BelteRia.Identity;
using BelteRia.Reference;

namespace Ledger
{
    internal sealed partial class Proposal : IImportSource
    {
        private readonly List<IRowChange> _rows = new List<IRowChange>();

        public ShortId Cache => ProgramId;

        public ShortId Codes => DiscoveryId;

        public nint Configuration { get; set; }

        public int Temporal { get; set; }

        public string Statement { get; set; } = string.Empty;

        public IImportSource? Source => _rows.Count == 0 ? null : this;

        public void Add(IRowChange row) => _rows.Add(row);

        public byte[] CodeFind(IBinaryCodec codec, ShortId transactionId, ShortId identifier)
        {
            var content = new Transaction2(IdFormatter.Format(transactionId), IdFormatter.Format(identifier), DateTime.UtcNow, Statement,
                Array.Empty<IKeyValueEntry>(), Array.Empty<IOrdinalEntry>(), _rows.ToArray());
            return codec.Serialize<Transaction2>(content, Compress.None);
        }
    }
}
