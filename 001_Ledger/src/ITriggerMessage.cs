/*
 * A trigger id with its message texts.
 */
namespace Ledger;

public partial interface ITriggerMessage
{
}
