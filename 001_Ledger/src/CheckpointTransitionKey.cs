/*
 * Call proxy; reads the transition key of a checkpoint.
 */
namespace Ledger;

internal static partial class CheckpointTransitionKey
{
    internal static long Call(ITransitionCheckpoint checkpoint) => checkpoint.TransitionKey;
}
