/*
 * How an association locks the aggregate it points to.
 */
namespace BelteRia.Reference;

public enum AggLock
{
    None,
    Exclusive,
    // The modes ReferenceRecord.IsLocked picks its check by (LinkValues).
    Spawn,
    Host,
    Bind
}
