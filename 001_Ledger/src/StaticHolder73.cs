/*
 * Call proxy; reads the subject form of a subject variance.
 */
namespace Ledger;

internal static partial class StaticHolder73
{
    internal static string Invoke(IVariance variance) => variance.Subject;
}
