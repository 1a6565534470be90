/*
 * Call proxy; reads a subject's field variance.
 */
namespace Ledger;

internal static partial class SubjectField
{
    internal static IVariance Invoke(BelteRia.Protocol.Interfaces.ISubject subject) => subject.Field();
}
