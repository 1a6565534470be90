/*
 * The consistency that a read asks for.
 */
namespace BelteRia.Reference;

public enum Consistency
{
    Strong = 0,
    Extant = 1,
}
