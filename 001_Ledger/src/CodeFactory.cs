/*
 * Call proxy; a code package from its archive bytes and principal names.
 */
namespace Ledger;

internal static partial class CodeFactory
{
    internal static ICode Call(byte[] archive, string name, string detail, int readHash, string linearId8) => new Code(archive, name, detail, readHash, linearId8);
}
