/*
 * A source of records.
 */
namespace Ledger;

public partial interface IRecordSource2
{
    string GetName();
}
