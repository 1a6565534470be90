/*
 * Call proxy; reads the program record id (pcr) of a write.
 */
using BelteRia.Bind.Interfaces;

namespace Ledger;

internal static partial class WritePcr
{
    internal static int ReadOffset(IWrite write) => write.Pcr;
}
