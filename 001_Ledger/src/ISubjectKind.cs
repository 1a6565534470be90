/*
 * The access kinds that a subject type is marked with; Type is kind 0, the kind that
 * AllPublic's types carry.
 */
namespace Ledger;

public static partial class ISubjectKind
{
    public const byte Type = 0;
}
