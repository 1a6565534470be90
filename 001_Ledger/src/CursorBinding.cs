/*
 * Feed.Bind hands its cursor on to each extractor with Bind<T>, which CursorBase does not
 * declare; each kind of extractor takes a cursor under its own name: a Feed by Bind, a record
 * cursor by SetValue and a composed cursor by SetCursor.
 */
namespace Ledger;

internal static class CursorBinding
{
    internal static void Bind<T>(this CursorBase extractor, T cursor)
    {
        switch (extractor)
        {
            case Feed feed:
                feed.Bind(cursor);
                break;
            case ICursor recordCursor:
                recordCursor.SetValue(cursor);
                break;
            case ComposedCursor composed:
                composed.SetCursor(cursor);
                break;
        }
    }
}
