/*
 * Call proxy; the entrant records a deposit handle carries.
 */
using System.Collections.Generic;

namespace Ledger;

internal static partial class DepositHandleEncoded
{
    internal static IEnumerable<IEntrantRecord> Invoke(DepositHandle handle) => handle.Encoded;
}
