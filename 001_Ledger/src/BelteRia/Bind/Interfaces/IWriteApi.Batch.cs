/*
 * The members of a write request that the realm client routes (WriteBatch holds them): its
 * writes, its deletes and the continuum they run in.
 */
namespace BelteRia.Bind.Interfaces;

public partial interface IWriteApi
{
    System.Collections.Generic.IEnumerable<IWrite> Writes { get; }

    System.Collections.Generic.IEnumerable<IDelete> Deletes { get; }

    BelteRia.Acid.Interfaces.IContinuum Continuum { get; }
}
