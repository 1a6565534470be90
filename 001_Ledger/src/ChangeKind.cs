/*
 * Byte-backed change kinds numbered from one, so zero names none.
 */
namespace Ledger
{
    public enum ChangeKind : byte
    {
        Added = 1,
        Removed = 2,
        Modified = 3,
        Renamed = 4,
        Moved = 5,
        Copied = 6,
        Deleted = 7
    }
}
