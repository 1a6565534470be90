/*
 * Call proxy; reads the content keys of a keyed record (the keys a Pull returned).
 */
using System.Collections.Generic;

namespace Ledger;

internal static partial class KeyedRecordCollection
{
    internal static IEnumerable<ZipKey> Call(IKeyedRecord record) => record.Collection;
    internal static IEnumerable<ZipKey> Get(IKeyedRecord record) => record.Collection;
}
