/*
 * Declares a holder that wraps one settable transition state with its own ReadHash and LinearId8.
 */
namespace Ledger
{
    public interface ITransitionHolder
    {
        ITransitionState Transition { get; set; }

        int ReadHash { get; }

        string LinearId8 { get; }
    }
}
