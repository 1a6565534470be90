/*
 * Gap: the running totals of one proposed import.
 */
namespace Ledger;

public partial interface IImportSummary
{
}
