/*
 * Call proxy; reads the bytes of a file entry.
 */
namespace Ledger;

internal static partial class EntryContent
{
    internal static byte[] Invoke(IFileContent file) => file.Data;
    internal static byte[] Call(IFileContent file) => file.Data;
    internal static byte[] Apply(IFileContent file) => file.Data;
}
