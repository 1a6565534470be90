/*
 * The name and bytes of one file entry (ArchiveFile holds them).
 */
namespace Ledger;

public partial interface IFileContent
{
    string FileName { get; set; }

    byte[] Data { get; set; }
}
