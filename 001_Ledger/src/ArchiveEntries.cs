/*
 * Call proxy; unpacks the files of one content key from an archive service.
 */
using System.Collections.Generic;

namespace Ledger;

internal static partial class ArchiveEntries
{
    internal static IEnumerable<IFileContent> Call(IArchiveService archive, ZipKey key) => archive.UnZip(key);
}
