/*
 * Call proxy; orders a code bundle against a binder.
 */
namespace Ledger;

internal static partial class CodeBundleCompareTo
{
    internal static int Call(CodeBundle bundle, IProgramBinder other) => bundle.CompareTo(other);
}
