/*
 * The incident code of a continuum in error (IContinuum.ErrorCode); null while it has none.
 */
namespace Ledger;

public sealed partial class ContinuumRevision
{
    public string? ErrorCode { get; set; }
}
