/*
 * Hands out the handle of the collection type that serializers and resolvers test a
 * requested type against; a type assignable to it is read as a collection of records.
 */
namespace Ledger;

internal static partial class EnumerableTypeProvider
{
    internal static RuntimeTypeHandle CollectionTypeHandle() => typeof(System.Collections.IEnumerable).TypeHandle;

    internal static RuntimeTypeHandle Handle() => CollectionTypeHandle();

    internal static RuntimeTypeHandle GetTypeHandle() => CollectionTypeHandle();

    internal static RuntimeTypeHandle GetHandle() => CollectionTypeHandle();
}
