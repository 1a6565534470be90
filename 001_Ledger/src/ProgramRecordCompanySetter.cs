/*
 * Call proxy; sets the company of a program record.
 */
namespace Ledger;

internal static partial class ProgramRecordCompanySetter
{
    internal static void Invoke(ProgramRecord record, string company) => record.Company = company;
}
