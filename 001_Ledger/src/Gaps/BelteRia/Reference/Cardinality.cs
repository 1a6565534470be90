/*
 * How many values an attribute or association holds.
 */
namespace BelteRia.Reference;

public enum Cardinality
{
    ExactlyOne,
    ZeroOrOne
}
