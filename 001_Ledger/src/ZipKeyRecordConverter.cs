/*
 * Call proxy; the wire form (ZipKeyRecord) of a keyed content.
 */
namespace Ledger;

internal static partial class ZipKeyRecordConverter
{
    internal static ZipKeyRecord Convert(IProgramKeyed keyed) => keyed as ZipKeyRecord ?? new ZipKeyRecord(keyed.ProgramKey, keyed.ZipKey, keyed.ReadHash, keyed.LinearId8);
}
