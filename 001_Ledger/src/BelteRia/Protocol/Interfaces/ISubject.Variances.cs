/*
 * The element and field variances of a subject that RevisionWriter merges (Subject holds
 * them).
 */
namespace BelteRia.Protocol.Interfaces;

public partial interface ISubject
{
    System.Collections.Generic.IEnumerable<Ledger.IVariance> Elements();

    System.Collections.Generic.IEnumerable<Ledger.IVariance> Fields();
}
