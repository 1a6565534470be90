/*
 * The attributes of one structural row, gathered cell by cell by RevisionWriter.Structured:
 * each cell is written under its symbol's subject, and the structure's id, parent, names, kind,
 * size, version, cursor and route are read back once the row is done.
 */
namespace Ledger;

public partial interface IStructural
{
    bool Write(string name, string value);

    bool IsStructure { get; }

    bool IsComplete { get; }

    string Error { get; }

    BelteRia.Identity.ShortId Id { get; }

    BelteRia.Identity.ShortId ParentId { get; }

    string Name { get; }

    string Caption { get; }

    BelteRia.Reference.Primitive Kind { get; }

    int Length { get; }

    int Version { get; }

    string Cursor { get; }

    string Route { get; }
}
