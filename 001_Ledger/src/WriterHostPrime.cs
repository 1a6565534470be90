/*
 * Call proxy; primes the writer host with the files of an archive.
 */
using System.Collections.Generic;

namespace Ledger;

internal static partial class WriterHostPrime
{
    internal static void Call(IWriterHost host, IEnumerable<IFileContent> files) => host.Prime(files);
}
