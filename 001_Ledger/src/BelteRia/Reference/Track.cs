/*
 * The kinds that a parity track names; the members are those the code uses.
 */
namespace BelteRia.Reference;

public enum Track
{
    Admin = 0,
    Binary = 1,
    Boolean = 2,
    Byte = 3,
    Decimal = 4,
    Integer = 5,
    Real = 6,
    Serial = 7,
    Unique = 8,
}
