/*
 * Defines three byte-backed flags starting at 1, so the default value 0 matches no named member.
 */
namespace Ledger
{
    public enum FlagKind : byte
    {
        Flag1 = 1,

        Flag2 = 2,

        Flag3 = 3
    }
}
