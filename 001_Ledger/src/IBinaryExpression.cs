/*
 * A rule that compares a left and a right cursor.
 */
namespace Ledger;

public partial interface IBinaryExpression
{
}
