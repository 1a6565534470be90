/*
 * Call proxy; sets the bytes of a file entry.
 */
namespace Ledger;

internal static partial class FileContentDataSetter
{
    internal static void Assign(IFileContent file, byte[] data) => file.Data = data;
}
