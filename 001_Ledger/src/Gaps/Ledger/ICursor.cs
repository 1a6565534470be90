/*
 * Gap: a cursor.
 */
namespace Ledger;

public partial interface ICursor
{
}
