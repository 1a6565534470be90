/*
 * Call proxy; asks a writer for the structure that matches a prototype.
 */
namespace Ledger;

internal static partial class DependencyNodeFindStructure
{
    internal static IFieldProvider? Invoke(IDependencyNode manager, IFieldProvider prototype) => manager.FindStructure(prototype);
}
