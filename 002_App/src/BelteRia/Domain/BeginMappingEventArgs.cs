namespace BelteRia.Domain;

/// <summary>
/// Raised by Chat when mapping starts; Count is the number of steps announced.
/// </summary>
public sealed class BeginMappingEventArgs : EventArgs
{
    public BeginMappingEventArgs(int count) => Count = count;

    public int Count { get; }
}
