/*
 * The isolation that a read asks for; the members are those the code uses.
 */
namespace BelteRia.Reference;

public enum Isolation
{
    Normal = 0,
    WorkingSet = 1,
}
