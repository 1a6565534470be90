/*
 * Call proxy; the element index of a program and element key, made where missing.
 */
namespace Ledger;

internal static partial class ProgramStoreEnsure
{
    internal static ITreeIndex Invoke(IProgramStore store, long programKey, long elementKey) => store.Ensure(programKey, elementKey);
}
