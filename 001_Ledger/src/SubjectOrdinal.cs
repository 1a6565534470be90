/*
 * Call proxy; reads a subject's ordinal.
 */
namespace Ledger;

internal static partial class SubjectOrdinal
{
    internal static int Invoke(BelteRia.Protocol.Interfaces.ISubject subject) => subject.Ordinal;
}
