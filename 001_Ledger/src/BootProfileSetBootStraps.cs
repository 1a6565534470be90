/*
 * Call proxy; the bootstraps of a registry set.
 */
using System.Collections.Generic;
using BelteRia.Registry.Interfaces;

namespace Ledger;

internal static partial class BootProfileSetBootStraps
{
    internal static IEnumerable<IBootStrap> Invoke(IBootProfileSet registry) => registry.BootStraps;
}
