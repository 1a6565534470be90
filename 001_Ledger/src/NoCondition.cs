/*
 * Call proxy; no condition yet: GraphLoader's RawProcessor starts from it and refuses it if no member replaced it.
 */
#nullable enable
using BelteRia.Bind.Interfaces;

namespace Ledger;

internal static partial class NoCondition
{
    internal static readonly IWhere? Default = null;
}
