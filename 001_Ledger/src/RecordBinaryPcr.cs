/*
 * Call proxy; the program code (pcr) of an encoded record.
 */
namespace Ledger;

internal static partial class RecordBinaryPcr
{
    internal static int Invoke(IRecordBinary record) => record.Pcr;
}
