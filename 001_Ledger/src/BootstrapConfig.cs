/*
 * Stores a deployment's startup settings and maps an Apparatus value to a LoadRecord. The
 * constructor hands each setting, together with the instance, to a helper Call instead of
 * assigning the backing fields, then sets the two readonly fields itself. Load searches the pages
 * of every execution setting first and the account records second. It compares each parsed ShortId
 * key with the apparatus's numeric value, and the first match decides the result. Every failure
 * surfaces as an IncidentException that carries a fixed code and a details array holding one
 * string.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using BelteRia.Identity;
using BelteRia.Reference;
using BelteRia.Registry.Interfaces;

namespace Ledger;

public sealed class BootstrapConfig : IBootStrap
{
    private ICertificateSettings? listen;
    private IEnumerable<IExecutionSettings> configurations;
    private IEnumerable<IAccountRecord> locations;
    private readonly int readHash;
    private readonly string linearId8;
    private string realm;
    private string realmId;
    private string alias;
    private string title;
    private string dictionary;
    public string Realm
    {
        get => this.realm;
        set => this.realm = value;
    }
    public string RealmId
    {
        get => this.realmId;
        set => this.realmId = value;
    }
    public string Alias
    {
        get => this.alias;
        set => this.alias = value;
    }
    public string Title
    {
        get => this.title;
        set => this.title = value;
    }
    public string Dictionary
    {
        get => this.dictionary;
        set => this.dictionary = value;
    }

    public ICertificateSettings? Listen
    {
        get => this.listen;
        set => this.listen = value;
    }

    public IEnumerable<IExecutionSettings> Configurations
    {
        get => this.configurations;
        set => this.configurations = value;
    }
    public IEnumerable<IAccountRecord> Locations
    {
        get => this.locations;
        set => this.locations = value;
    }
    /// <summary>
    /// Read from embedded data at a fixed offset, so it is the same for every instance; ReadHash
    /// and LinearId8 are per instance and default to 0 and "IDENTITY".
    /// </summary>
    public static int PcrHash => EmbeddedData.ReadInt32(588);
    public int ReadHash => readHash;
    public string LinearId8 => linearId8;

    public BootstrapConfig(
        string realm,
        string realmId,
        string alias,
        string title,
        string dictionary,
        ICertificateSettings? listen,
        IEnumerable<IExecutionSettings> configurations,
        IEnumerable<IAccountRecord> locations,
        int readHash = 0,
        string linearId8 = "IDENTITY"
    )
    {
        BootstrapConfigRealmSetter.Call(this, realm);
        BootstrapConfigRealmIdSetter.Call(this, realmId);
        BootstrapConfigAliasSetter.Call(this, alias);
        BootstrapConfigTitleSetter.Call(this, title);
        BootstrapConfigDictionarySetter.Call(this, dictionary);
        BootstrapConfigListenSetter.Call(this, listen);
        BootstrapConfigConfigurationsSetter.Call(this, configurations);
        BootstrapConfigLocationsSetter.Call(this, locations);
        this.readHash = readHash;
        this.linearId8 = linearId8;
    }

    /// <summary>
    /// Pages are scanned before accounts, so an apparatus present in both resolves to its page.
    /// Keys are parsed in scan order, so a malformed page or account key that comes before the
    /// match aborts the whole lookup even when a later entry would have matched.
    /// </summary>
    public IProgramRef Load(Apparatus apparatus)
    {
        foreach (IExecutionSettings settings in BootstrapConfigConfigurations.Call(this))
        {
            foreach (IPageRecord page in ExecutionSettingsPrograms.Get(settings))
            {
                ShortId pageId;
                if (!ShortId.TryParse(PageRecordName.Get(page), out pageId))
                {
                    ShortId code = IdentityFactory.Apply("W8MV68TY");
                    string[] details = new string[EmbeddedData.ReadInt32(592)];
                    details[EmbeddedData.ReadInt32(596)] = PageRecordName.Get(page);
                    throw new IncidentException(code, details);
                }
                // Only the key's value is compared; a matching page ends the search by returning
                // or throwing, so later pages and all accounts are never examined.
                if (pageId.Key.CompareTo((long)apparatus) != 0)
                    continue;
                // The base folder must already exist; only the per-identifier subfolder beneath it
                // is ever created.
                if (!Directory.Exists(PageRecordFolder.Get(page)))
                {
                    ShortId code = IdentityFactory.Apply("EBGJ5PZG");
                    string[] details = new string[EmbeddedData.ReadInt32(600)];
                    details[EmbeddedData.ReadInt32(604)] = PageRecordFolder.Get(page);
                    throw new IncidentException(code, details);
                }
                try
                {
                    string basePath = PageRecordFolder.Get(page);
                    // The two constructor arguments only size the handler's buffer; the text comes
                    // from the two appends, the platform separator (for example '/' on Linux)
                    // followed by the formatted pageId, which TextJoiner.Apply then combines with
                    // the base folder.
                    DefaultInterpolatedStringHandler interpolatedStringHandler = new
                        DefaultInterpolatedStringHandler(
                            EmbeddedData.ReadInt32(608),
                            EmbeddedData.ReadInt32(612)
                        );
                    interpolatedStringHandler.AppendFormatted<char>(Path.DirectorySeparatorChar);
                    interpolatedStringHandler.AppendFormatted<ShortId>(pageId);
                    string targetPath = string.Concat(basePath, interpolatedStringHandler.ToStringAndClear());
                    // An existing subfolder returns at once; otherwise the folder is created and
                    // the record returned after the try uses a FlagKind read from a different
                    // offset.
                    if (Directory.Exists(targetPath))
                        return new LoadRecord(
                            pageId,
                            (FlagKind)EmbeddedData.ReadInt32(616)
                        );
                    Directory.CreateDirectory(targetPath);
                }
                catch (Exception ex)
                {
                    ShortId code = IdentityFactory.Apply("B0U9R81Z");
                    string[] details = new string[EmbeddedData.ReadInt32(620)];
                    details[EmbeddedData.ReadInt32(624)] = PageRecordName.Get(page);
                    throw new IncidentException(code, ex, details);
                }
                return new LoadRecord(
                    pageId,
                    (FlagKind)EmbeddedData.ReadInt32(628)
                );
            }
        }
        foreach (IAccountRecord account in BootstrapConfigLocations.Call(this))
        {
            ShortId accountId;
            if (!ShortId.TryParse(AccountRecordName.Get(account), out accountId))
            {
                ShortId code = IdentityFactory.Apply("I3YIECE5");
                string[] details = new string[EmbeddedData.ReadInt32(632)];
                details[EmbeddedData.ReadInt32(636)] = AccountRecordName.Get(account);
                throw new IncidentException(code, details);
            }
            // An account match returns the account record itself instead of a FlagKind.
            if (accountId.Key.CompareTo((long)apparatus) == 0)
                return new LoadRecord(accountId, account);
        }
        // Reached only when no page or account matched; the apparatus name is upper-cased for the
        // details.
        string name = apparatus.ToString().ToUpper();
        ShortId missingCode = IdentityFactory.Apply("A5IPBUSN");
        string[] missingDetails = new string[EmbeddedData.ReadInt32(640)];
        missingDetails[EmbeddedData.ReadInt32(644)] = name;
        throw new IncidentException(missingCode, missingDetails);
    }
}
