/*
 * Call proxy; sets the page records of a configuration entry.
 */
namespace Ledger;

internal static partial class ProgramsHolder
{
    internal static void Call(ConfigurationEntry entry, System.Collections.Generic.IEnumerable<IPageRecord> value) => entry.Programs = value;
}
