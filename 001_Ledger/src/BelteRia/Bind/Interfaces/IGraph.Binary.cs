/*
 * The bytes of a read result and the product decoded from them (GraphSource2 holds them).
 */
namespace BelteRia.Bind.Interfaces;

public partial interface IGraph
{
    byte[] Binary { get; }

    T Product<T>();
}
