/*
 * Call proxy; the consistency a read request asks for (GraphSource turns it into the loader's inclusive flag).
 */
using BelteRia.Bind.Interfaces;
namespace Ledger;

internal static partial class ReadApiConsistency
{
    internal static BelteRia.Reference.Consistency Invoke(IReadApi api) => api.Consistency;
}
