/*
 * Call proxy; reads the primitive kind of a cursor.
 */
namespace Ledger;

internal static partial class CursorWidest
{
    internal static BelteRia.Reference.Primitive GetPrimitive(ICursor cursor) => cursor.Widest;
}
