/*
 * Call proxy; sets the protocol of a program record.
 */
namespace Ledger;

internal static partial class ProgramRecordProtocolSetter
{
    internal static void Invoke(ProgramRecord record, byte protocol) => record.Protocol = protocol;
}
