/*
 * Call proxy; reads the name of a file entry.
 */
namespace Ledger;

internal static partial class FileContentFileName
{
    internal static string Invoke(IFileContent file) => file.FileName;
    internal static string Call(IFileContent file) => file.FileName;
    internal static string Apply(IFileContent file) => file.FileName;
}
