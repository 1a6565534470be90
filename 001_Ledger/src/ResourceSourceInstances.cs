/*
 * Call proxy; reads the row changes of a resource source.
 */
namespace Ledger;

internal static partial class ResourceSourceInstances
{
    internal static System.Collections.Generic.IEnumerable<IRowChange> Invoke(IResourceSource source) => source.Instances;
}
