/*
 * Declares a checkpoint that pairs a long transition key with checksum bytes.
 */
namespace Ledger
{
    public interface ITransitionCheckpoint
    {
        long TransitionKey { get; set; }

        byte[] CheckSum { get; set; }

        int ReadHash { get; }

        string LinearId8 { get; }
    }
}
