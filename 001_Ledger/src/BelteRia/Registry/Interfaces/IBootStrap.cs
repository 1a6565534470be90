/*
 * Describes a bootstrap entry's realm and identity strings, settings and account locations; Load
 * uses the given Apparatus to produce a program reference.
 */
using System.Collections.Generic;
using BelteRia.Reference;
using Ledger;

namespace BelteRia.Registry.Interfaces
{
    public interface IBootStrap
    {
        string Realm { get; set; }

        string RealmId { get; set; }

        string Alias { get; set; }

        string Title { get; set; }
        string Dictionary { get; set; }

        /// <summary>
        /// Nullable, so an entry may carry no listen settings.
        /// </summary>
        ICertificateSettings? Listen { get; set; }

        IEnumerable<IExecutionSettings> Configurations { get; set; }

        IEnumerable<IAccountRecord> Locations{ get; set; }

        int ReadHash { get; }
        string LinearId8 { get; }
        IProgramRef Load(Apparatus apparatus);

    }
}
