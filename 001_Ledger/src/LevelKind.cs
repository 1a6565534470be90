/*
 * Defines six byte-backed levels whose values equal their numbers, 0 through 5.
 */
namespace Ledger
{
    public enum LevelKind : byte
    {
        Level0 = 0,

        Level1 = 1,

        Level2 = 2,

        Level3 = 3,

        Level4 = 4,

        Level5 = 5
    }
}
