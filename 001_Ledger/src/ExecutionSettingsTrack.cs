/*
 * Call proxy; reads the track of an execution settings entry.
 */
using BelteRia.Reference;

namespace Ledger;

internal static partial class ExecutionSettingsTrack
{
    internal static Track Get(IExecutionSettings settings) => settings.Track;
}
