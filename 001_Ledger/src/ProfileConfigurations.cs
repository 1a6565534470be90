/*
 * Call proxy; reads the execution settings of a profile.
 */
using System.Collections.Generic;
using BelteRia.Registry.Interfaces;

namespace Ledger;

internal static partial class ProfileConfigurations
{
    internal static IEnumerable<IExecutionSettings> Get(IProfile profile) => profile.Configurations;
}
