/*
 * A reference to a trigger.
 */
namespace Ledger;

public partial interface ITriggerRef
{
}
