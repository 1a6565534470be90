/*
 * Mapping progress: the step count announced, each entity mapped, the end.
 */
namespace BelteRia.Domain;

public partial class Chat
{
    public event EventHandler<BeginMappingEventArgs>? BeginMapping;
    public event EventHandler<EntityMappedEventArgs>? EntityMapped;
    public event EventHandler? EndMapping;

    public void OnBeginMapping(object? sender, int count) => BeginMapping?.Invoke(sender, new BeginMappingEventArgs(count));

    public void OnEntityMapped(object? sender, string entity) => EntityMapped?.Invoke(sender, new EntityMappedEventArgs(entity));

    public void OnEndMapping(object? sender) => EndMapping?.Invoke(sender, EventArgs.Empty);
}
