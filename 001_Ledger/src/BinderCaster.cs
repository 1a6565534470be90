/*
 * Call proxy; the value as a program binder, or null.
 */
namespace Ledger;

internal static partial class BinderCaster
{
    internal static IProgramBinder? Cast(object value) => value as IProgramBinder;
}
