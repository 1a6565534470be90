/*
 * Call proxy; views a feature's cursor as the extractor it is (RecordCursor is both).
 */
namespace Ledger;

internal static partial class Cursors
{
    internal static CursorBase From(ICursor cursor) => (CursorBase)cursor;
}
