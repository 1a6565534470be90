/*
 * Call proxy; reads the name (id text) of a revision record or a continuum.
 */
namespace Ledger;

internal static partial class NameExtractor
{
    internal static string Invoke(ITransactionRecord revision) => revision.ConsensusProgram;
    internal static string Call(ITransactionRecord revision) => revision.ConsensusProgram;
    internal static string Apply(ITransactionRecord revision) => revision.ConsensusProgram;
    internal static string Invoke(BelteRia.Acid.Interfaces.IContinuum continuum) => continuum.RevisionId;
    internal static string Call(BelteRia.Acid.Interfaces.IContinuum continuum) => continuum.RevisionId;
    internal static string Apply(BelteRia.Acid.Interfaces.IContinuum continuum) => continuum.RevisionId;

    internal static string Get(ITransactionRecord revision) => revision.ConsensusProgram;
}
