/*
 * Defines eleven byte-backed phases whose values equal their numbers, 0 through 10.
 */
namespace Ledger
{
    public enum PhaseKind : byte
    {
        Phase0 = 0,

        Phase1 = 1,

        Phase2 = 2,

        Phase3 = 3,

        Phase4 = 4,

        Phase5 = 5,

        Phase6 = 6,

        Phase7 = 7,

        Phase8 = 8,

        Phase9 = 9,

        Phase10 = 10
    }
}
