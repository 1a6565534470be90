/*
 * Declares a settable set of boot straps and profiles, together with a get-only ReadHash and
 * LinearId8.
 */
using System.Collections.Generic;

using BelteRia.Registry.Interfaces;

namespace Ledger
{
    public interface IBootProfileSet
    {
        IEnumerable<IBootStrap> BootStraps { get; set; }

        IEnumerable<IProfile> Profiles { get; set; }

        int ReadHash { get; }

        string LinearId8 { get; }
    }
}
