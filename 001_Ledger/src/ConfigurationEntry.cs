/*
 * Holds one set of execution settings together with the page records that belong to it, all
 * exposed as plain settable properties. Values first enter through the constructor's helper calls
 * and can later be replaced through the setters, so a reader always sees whatever was assigned
 * last.
 */
#nullable enable
using System.Collections.Generic;
using BelteRia.Reference;

namespace Ledger;

public sealed class ConfigurationEntry : IExecutionSettings
{
    private IPartitionInfo2 memory;
    private BelteRia.Reference.Track track;
    private LevelKind scope;
    private bool csMeta;
    private bool csContent;
    private string culture;
    private ICryptoSettings secrecy;
    private bool wait;
    private IEnumerable<IPageRecord> programs;
    private readonly int readHash;
    private readonly string linearId8;
    public IPartitionInfo2 Memory
    {
        get => this.memory;
        set => this.memory = value;
    }
    public BelteRia.Reference.Track Track
    {
        get => this.track;
        set => this.track = value;
    }
    public LevelKind Scope
    {
        get => this.scope;
        set => this.scope = value;
    }
    public bool CsMeta
    {
        get => this.csMeta;
        set => this.csMeta = value;
    }
    public bool CsContent
    {
        get => this.csContent;
        set => this.csContent = value;
    }
    public string Culture
    {
        get => this.culture;
        set => this.culture = value;
    }
    public ICryptoSettings Secrecy
    {
        get => this.secrecy;
        set => this.secrecy = value;
    }
    public bool Wait
    {
        get => this.wait;
        set => this.wait = value;
    }
    /// <summary>
    /// Because this is an IEnumerable, a lazily evaluated sequence assigned here is run again on
    /// every enumeration, so repeated scans can see different pages if its source changes.
    /// </summary>
    public IEnumerable<IPageRecord> Programs
    {
        get => this.programs;
        set => this.programs = value;
    }
    /// <summary>
    /// Static, so every entry shares this value; ReadHash and LinearId8 differ per instance.
    /// </summary>
    public static int PcrHash => EmbeddedData.ReadInt32(652);
    public int ReadHash => readHash;
    public string LinearId8 => linearId8;

    public ConfigurationEntry(
        IPartitionInfo2 memory,
        BelteRia.Reference.Track track,
        LevelKind scope,
        bool csMeta,
        bool csContent,
        string culture,
        ICryptoSettings secrecy,
        bool wait,
        IEnumerable<IPageRecord> programs,
        int readHash = 0,
        string linearId8 = "IDENTITY"
    )
    {
        // Each argument goes, with the instance, to its own helper Call; readHash and linearId8
        // are assigned directly and default to 0 and "IDENTITY".
        ConfigurationEntryMemorySetter.Call(this, memory);
        ConfigurationEntryTrackSetter.Call(this, track);
        ConfigurationEntryScopeSetter.Call(this, scope);
        ConfigurationEntryCsMetaSetter.Call(this, csMeta);
        ConfigurationEntryCsContentSetter.Call(this, csContent);
        ConfigurationEntryCultureSetter.Call(this, culture);
        SecrecyHolder.Call(this, secrecy);
        ConfigurationEntryWaitSetter.Call(this, wait);
        ProgramsHolder.Call(this, programs);
        this.readHash = readHash;
        this.linearId8 = linearId8;
    }
}
