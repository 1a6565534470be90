/*
 * Call proxy; sets a struct to its default state.
 */
namespace Ledger;

internal static partial class StructInitializer
{
    internal static void Initialize<T>(ref T value) where T : struct => value = default;
}
