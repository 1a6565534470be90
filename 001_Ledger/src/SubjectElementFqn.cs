/*
 * Call proxy; reads a subject's fully qualified element variance.
 */
namespace Ledger;

internal static partial class SubjectElementFqn
{
    internal static IVariance Invoke(BelteRia.Protocol.Interfaces.ISubject subject, ToggleState qualified) => subject.ElementFqn(qualified);
}
