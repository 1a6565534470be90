/*
 * Call proxy; reads the write path of an archive service.
 */
namespace Ledger;

internal static partial class ArchiveServiceWritePath
{
    internal static string Get(IArchiveService archive) => archive.WritePath;
}
