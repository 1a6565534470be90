/*
 * The access levels that a subject type is marked with; Public is level 1, the level that
 * AllPublic's types carry.
 */
namespace Ledger;

public static partial class ISubjectState
{
    public const byte Public = 1;
}
