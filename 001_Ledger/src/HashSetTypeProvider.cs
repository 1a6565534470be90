/*
 * Call proxy; the handle of the generic collection type the other collection kinds of
 * records are read into. It must take elements through IList (ObjectDeserializer fills it through
 * ListAccessor) and pass for the Collection<T> properties the records declare, so it is
 * Collection<T>.
 */
namespace Ledger;

internal static partial class HashSetTypeProvider
{
    internal static System.RuntimeTypeHandle Handle() => typeof(System.Collections.ObjectModel.Collection<>).TypeHandle;
}
