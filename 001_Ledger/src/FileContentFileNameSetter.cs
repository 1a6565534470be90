/*
 * Call proxy; sets the name of a file entry.
 */
namespace Ledger;

internal static partial class FileContentFileNameSetter
{
    internal static void Assign(IFileContent file, string name) => file.FileName = name;
}
