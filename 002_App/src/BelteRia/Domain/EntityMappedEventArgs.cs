namespace BelteRia.Domain;

/// <summary>
/// Raised by Chat after each mapped entity.
/// </summary>
public sealed class EntityMappedEventArgs : EventArgs
{
    public EntityMappedEventArgs(string entity) => Entity = entity;

    public string Entity { get; }
}
