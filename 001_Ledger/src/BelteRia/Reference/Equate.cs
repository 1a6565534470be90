/*
 * The comparison that a filter applies; the members are those the code uses.
 */
namespace BelteRia.Reference;

public enum Equate
{
    Equal = 0,
    EqualTo = 1,
    NotEqualTo = 2,
    GreaterThan = 3,
    GreaterThanOrEqualTo = 4,
    NotGreaterThan = 5,
    LesserThan = 6,
    LesserThanOrEqualTo = 7,
    NotLesserThan = 8,
    Between = 9,
    NotBetween = 10,
    In = 11,
    NotIn = 12,
    Like = 13,
    NotLike = 14,
}
