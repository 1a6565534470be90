/*
 * The operator code of a rule; each member's value is the rule's numeric code.
 */
namespace Ledger;

public enum OperatorKind
{
    NotLess = 241,
    NotGreater = 242,
    NotEqual = 243,
    LessOrEqual = 244,
    GreaterOrEqual = 245,
    Less = 246,
    Greater = 247,
    Equal = 248,
    Remainder = 250,
    Divide = 251,
    Multiply = 252,
    Subtract = 253,
    Add = 254
}
