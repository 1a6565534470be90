/*
 * Call proxy; sets an id from its eight-character text.
 */
using BelteRia.Identity;

namespace Ledger;

internal static partial class Id8Assigner
{
    internal static void Assign(ref ShortId id, string text) => id = new ShortId(text);

    internal static void Invoke(ref ShortId id, string text) => Assign(ref id, text);
}
