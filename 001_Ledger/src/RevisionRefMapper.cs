/*
 * Call proxy; the wire form (ProgramStamp) of a revision reference, as the writer host forwards it.
 */
namespace Ledger;

internal static partial class RevisionRefMapper
{
    internal static ProgramStamp Convert(IRevisionRef reference) => reference as ProgramStamp ?? new ProgramStamp(reference.ProgramId, reference.RevisionId, reference.ReadHash, reference.LinearId8);
}
