/*
 * One page of an execution entry, as ApplianceIsolator.CreateAutoBootStrap builds them: a
 * name (a ShortId as text, matched with an Apparatus value), a kind, a location and a base
 * folder, a flag, a number, the name of its data file (an apparatus value as text), a title and description, and its archive entries.
 */
using System.Collections.Generic;

namespace Ledger;

public sealed partial class ProgramConfiguration : IPageRecord
{
    public ProgramConfiguration(
        string name,
        ComponentKind kind,
        string location,
        string folder,
        bool immutable,
        int capacity,
        string file,
        string title,
        string dictionary,
        IEnumerable<IArchiveEntry> archives,
        int readHash = 0,
        string linearId8 = "IDENTITY")
    {
        Name = name;
        Kind = kind;
        Location = location;
        Folder = folder;
        Immutable = immutable;
        Capacity = capacity;
        File = file;
        Title = title;
        Dictionary = dictionary;
        Archives = archives;
        ReadHash = readHash;
        LinearId8 = linearId8;
    }

    public string Name { get; set; }

    public ComponentKind Kind { get; set; }

    public string Location { get; set; }

    public string Folder { get; set; }

    public bool Immutable { get; set; }

    public int Capacity { get; set; }

    public string File { get; set; }

    public string Title { get; set; }

    public string Dictionary { get; set; }

    public IEnumerable<IArchiveEntry> Archives { get; set; }

    public int ReadHash { get; }

    public string LinearId8 { get; }
}
