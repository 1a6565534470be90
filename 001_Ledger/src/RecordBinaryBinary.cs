/*
 * Call proxy; the bytes of an encoded record.
 */
namespace Ledger;

internal static partial class RecordBinaryBinary
{
    internal static byte[] Invoke(IRecordBinary record) => record.Binary;
}
