/*
 * The operation a record change carries; the code casts bytes to it.
 */
namespace BelteRia.Reference;

public enum OperationType : byte
{
    Insert = 0,
    Update = 1,
    Delete = 2,
    Create = 3,
    Append = 4,
    Merge = 5,
    Overwrite = 6,
    Restore = 7,
    Ensure = 8,
    EnsureKey = 9,
    Numbered = 10,
}
