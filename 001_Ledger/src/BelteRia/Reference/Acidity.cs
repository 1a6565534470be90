/*
 * The states of a transaction; the members are those the code uses.
 */
namespace BelteRia.Reference;

public enum Acidity
{
    Creation = 0,
    Active = 1,
    Prepared = 2,
    Committing = 3,
    Durable = 4,
    Aborted = 5,
    Error = 6,
}
