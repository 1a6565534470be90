/*
 * Call proxy; reads a subject's fully qualified field variance.
 */
namespace Ledger;

internal static partial class SubjectFieldFqn
{
    internal static IVariance Invoke(BelteRia.Protocol.Interfaces.ISubject subject, ToggleState qualified) => subject.FieldFqn(qualified);
}
