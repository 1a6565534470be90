/*
 * Call proxy; the wire form (ZipKeyList) of a keyed record.
 */
namespace Ledger;

internal static partial class ZipKeyListConverter
{
    internal static ZipKeyList Convert(IKeyedRecord record) => record as ZipKeyList ?? new ZipKeyList(record.ProgramKey, record.Collection, record.ReadHash, record.LinearId8);
}
