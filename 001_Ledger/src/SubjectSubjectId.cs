/*
 * Call proxy; reads a subject's id.
 */
namespace Ledger;

internal static partial class SubjectSubjectId
{
    internal static string Invoke(BelteRia.Protocol.Interfaces.ISubject subject) => subject.SubjectId();
}
