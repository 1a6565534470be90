/*
 * A revision record kept for one program (SearchIndex.Remove with a program id); ordered by
 * program id, then by consensus time.
 */
namespace Ledger;

public sealed partial class MetaRevision : IRevisionedProgram, System.IComparable, System.IComparable<IRevisionedProgram>
{
    public MetaRevision(ITransactionRecord revision, global::BelteRia.Identity.ShortId programId)
    {
        Revision = revision;
        ProgramId = programId;
    }

    public ITransactionRecord Revision { get; }

    public global::BelteRia.Identity.ShortId ProgramId { get; }

    public int CompareTo(object? value) => CompareTo(value as IRevisionedProgram);

    public int CompareTo(IRevisionedProgram? other)
    {
        if (other == null) return 1;
        int result = ProgramId.CompareTo(other.ProgramId);
        return result != 0 ? result : new RevisionComparer().Compare(Revision, other.Revision);
    }
}
