/*
 * Call proxy; zips a program's revision and transition entrants into a keyed content on an
 * archive service.
 */
using System.Collections.Generic;

namespace Ledger;

internal static partial class ArchiveServiceZip
{
    internal static IProgramKeyed Invoke(IArchiveService archive, long programKey, long revisionKey, long transitionKey, IEnumerable<IEntrantRecord> contains) => archive.Zip(programKey, revisionKey, transitionKey, contains);

    internal static IProgramKeyed Apply(IArchiveService archive, long programKey, long revisionKey, long transitionKey, IEnumerable<IEntrantRecord> contains) => archive.Zip(programKey, revisionKey, transitionKey, contains);
}
