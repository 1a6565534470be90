/*
 * A profile as it is stored and read back (RealmClient reads it with Product<StoredProfile>
 * and publishes it): its display strings, the realm location it boots from, its settings and its
 * account records.
 */
using System;
using System.Collections.Generic;
using BelteRia.Identity;
using BelteRia.Registry.Interfaces;

namespace Ledger;

public sealed partial class StoredProfile : IProfile
{
    public StoredProfile(string alias, string title, string dictionary, IRealmLocation boot,
        IEnumerable<IExecutionSettings> configurations, IEnumerable<IAccountRecord> locations,
        int readHash = 0, string linearId8 = "IDENTITY")
    {
        Alias = alias;
        Title = title;
        Dictionary = dictionary;
        Boot = boot;
        Configurations = configurations;
        Locations = locations;
        ReadHash = readHash;
        LinearId8 = linearId8;
    }

    /// <summary>
    /// The program code of stored profiles. Every other record type reads its code from the
    /// embedded data, and the repo holds no code for this one, so it cannot be given here.
    /// </summary>
    public static int PcrHash => throw new NotSupportedException("The program code of StoredProfile is not held in this repository.");

    public string Alias { get; set; }

    public string Title { get; set; }

    public string Dictionary { get; set; }

    public IRealmLocation Boot { get; set; }

    public IEnumerable<IExecutionSettings> Configurations { get; set; }

    public IEnumerable<IAccountRecord> Locations { get; set; }

    public int ReadHash { get; }

    public string LinearId8 { get; }

    /// <summary>
    /// Keys every page and account id of the profile to the program reference a bootstrap with the
    /// same settings and accounts resolves for it; the first entry of an id is kept.
    /// </summary>
    public Dictionary<ShortId, IProgramRef> Load()
    {
        var boot = new BootstrapConfig(Boot.RealmId, Boot.RealmId, Alias, Title, Dictionary, null,
            Configurations, Locations, ReadHash, LinearId8);
        var programs = new Dictionary<ShortId, IProgramRef>();
        foreach (var settings in Configurations)
        {
            foreach (var page in settings.Programs)
            {
                var id = ShortId.Parse(page.Name);
                if (!programs.ContainsKey(id))
                {
                    programs.Add(id, boot.Load((Apparatus)id.Key));
                }
            }
        }

        foreach (var account in Locations)
        {
            var id = ShortId.Parse(account.Name);
            if (!programs.ContainsKey(id))
            {
                programs.Add(id, boot.Load((Apparatus)id.Key));
            }
        }

        return programs;
    }
}
