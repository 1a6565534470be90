/*
 * The handle of a deposit that the host hands out.
 */
namespace Ledger;

public partial class DepositHandle
{
}
