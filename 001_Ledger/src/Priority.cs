/*
 * Byte-backed priorities rising from Low to Critical; zero names no member.
 */
namespace Ledger
{
    public enum Priority : byte
    {
        Low = 1,
        Normal = 2,
        High = 3,
        Critical = 4
    }
}
