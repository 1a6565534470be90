/*
 * A revision's own order, by its consensus program (ordinal), the order the writer host keeps
 * its begun revisions in; and the probe it searches them with, made from a continuum's id and
 * acidity.
 */
namespace Ledger;

public sealed partial class Revision : System.IComparable, System.IComparable<ITransactionRecord>
{
    public Revision(BelteRia.Acid.Interfaces.IContinuum continuum)
        : this(continuum.RevisionId, continuum.Acidity, default, 0L)
    {
    }

    public int CompareTo(object? value) => CompareTo(value as ITransactionRecord);

    public int CompareTo(ITransactionRecord? other) => other == null ? 1 : string.CompareOrdinal(ConsensusProgram, other.ConsensusProgram);
}
