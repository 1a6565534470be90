/*
 * Call proxy; reads the revision id of a continuum request.
 */
namespace Ledger;

internal static partial class ContinuumApiRevisionId
{
    internal static string Invoke(BelteRia.Acid.Interfaces.IContinuumApi endpoint) => endpoint.RevisionId;
}
