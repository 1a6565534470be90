/*
 * How a condition joins the one before it; the members are those the code uses.
 */
namespace BelteRia.Reference;

public enum Union
{
    And = 0,
    Or = 1,
}
