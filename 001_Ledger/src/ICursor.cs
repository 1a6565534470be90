/*
 * A cursor.
 */
namespace Ledger;

public partial interface ICursor
{
}
