/*
 * The trigger id and message texts of a trigger message (PcrEvent holds them).
 */
namespace Ledger;

public partial interface ITriggerMessage
{
    string TriggerId { get; set; }

    string[] Messages { get; set; }
}
