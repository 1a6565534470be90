/*
 * Declares a transition's settable state: its continuum, fragments, deposits and write bytes. It
 * also has a get-only ReadHash and LinearId8, which implementers produce themselves.
 */
using System.Collections.Generic;

using BelteRia.Acid.Interfaces;

namespace Ledger
{
    public interface ITransitionState
    {
        IContinuum Continuum { get; set; }

        IEnumerable<IProgramElement> Fragments { get; set; }

        IEnumerable<Deposit> Deposits { get; set; }

        byte[] WriteApi { get; set; }

        int ReadHash { get; }

        string LinearId8 { get; }
    }
}
