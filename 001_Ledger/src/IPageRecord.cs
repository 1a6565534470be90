/*
 * A page record that belongs to a set of settings: its name (a ShortId as text), its
 * location (a folder, a Uri or "$usePars"), its base folder and the name of its data file.
 */
namespace Ledger;

public partial interface IPageRecord
{
    string Name { get; }

    string Location { get; }

    string Folder { get; }

    string File { get; }
}
