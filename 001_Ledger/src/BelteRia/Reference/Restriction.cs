/*
 * The restriction placed on an attribute's values.
 */
namespace BelteRia.Reference;

public enum Restriction
{
    None
}
