/*
 * The category a primitive falls into.
 */
namespace BelteRia.Reference;

public enum Fusion
{
    Other,
    Boolean,
    Phrase,
    Pervasive,
    Whole,
    Decimal,
    DateTime,
    Standard,
    Mutable,
    Sequential
}
