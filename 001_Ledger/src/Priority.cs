/*
 * Byte-backed priorities rising from Low to Critical; zero names no member. As the change kind of
 * an ApplianceChangeArgs it also names what SchemaCache.Notify does: Restore, Remove, Delete or
 * Migrate.
 */
namespace Ledger
{
    public enum Priority : byte
    {
        Low = 1,
        Normal = 2,
        High = 3,
        Critical = 4,
        Restore = 5,
        Remove = 6,
        Delete = 7,
        Migrate = 8
    }
}
