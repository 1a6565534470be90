/*
 * How an association locks the aggregate it points to.
 */
namespace BelteRia.Reference;

public enum AggLock
{
    None,
    Exclusive
}
