/*
 * Accumulates pending writes and deletes in two separate lists that callers fill and then read
 * back as one change set.
 */
#nullable enable
using System.Collections.ObjectModel;
using BelteRia.Bind.Interfaces;
// ReSharper disable InconsistentNaming

namespace Ledger;

/// <summary>
///     Contains the result of a Write operation.
/// </summary>
internal sealed class ChangeSet
{
    private readonly Collection<IWrite> writes = new();
    private readonly Collection<IDelete> deletes = new();

    /// <summary>
    ///     Collection of <see cref="IWrite" />.
    /// </summary>
    internal Collection<IWrite> Writes => writes;

    /// <summary>
    ///     Collection of <see cref="IDelete" />.
    /// </summary>
    internal Collection<IDelete> Deletes => deletes;

    /// <summary>
    /// Appends without checking for duplicates or null, so each list keeps every item in the order
    /// it was added.
    /// </summary>
    internal void Add2(IWrite write) => Writes.Add(write);

    internal void Add3(IDelete delete) => Deletes.Add(delete);
}
