/*
 * Progress listener handed to a transform: importers and exporters report status text and
 * processor counts through it, and a screen subscribes to the events it raises.
 */
namespace BelteRia.Domain;

public partial class Chat
{
    public event EventHandler<ChangeStatusEventArgs>? ChangeStatus;
    public event EventHandler<AquariumEventArgs>? ProcessorsChanged;

    public void OnProgress(object? sender, string status) => ChangeStatus?.Invoke(sender, new ChangeStatusEventArgs(status));

    public void ProcessorsChanging(object? sender, AquariumEventArgs e) => ProcessorsChanged?.Invoke(sender, e);
}
