/*
 * The nibble setting of a read; the members are those the code uses.
 */
namespace BelteRia.Reference;

public enum Nibble
{
    None = 0,
}
