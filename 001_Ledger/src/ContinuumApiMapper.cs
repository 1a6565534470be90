/*
 * Call proxy; the wire form (RevisionApi) of a continuum request, as the writer host forwards it.
 */
namespace Ledger;

internal static partial class ContinuumApiMapper
{
    internal static RevisionApi Convert(BelteRia.Acid.Interfaces.IContinuumApi endpoint) => endpoint as RevisionApi ?? new RevisionApi(endpoint.RevisionId);
}
