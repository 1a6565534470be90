/*
 * Call proxy; the handle of the generic list type a list of records is read into.
 */
namespace Ledger;

internal static partial class ListTypeProvider
{
    internal static System.RuntimeTypeHandle Handle() => typeof(System.Collections.Generic.List<>).TypeHandle;
}
