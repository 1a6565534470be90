/*
 * Gap: the underlying data of a column (its base data).
 */
namespace Ledger;

public partial interface IColumnInfo
{
}
