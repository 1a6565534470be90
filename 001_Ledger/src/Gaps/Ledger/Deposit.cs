/*
 * Gap: one deposit of a program revision.
 */
namespace Ledger;

public partial class Deposit
{
}
