/*
 * Call proxy; reads the subject form of a subject variance.
 */
namespace Ledger;

internal static partial class VarianceSubject
{
    internal static string Invoke(IVariance variance) => variance.Subject;
}
