/*
 * Status text raised by Chat.
 */
namespace BelteRia.Domain;

public partial class ChangeStatusEventArgs : EventArgs
{
    public ChangeStatusEventArgs(string status) => Status = status;

    public string Status { get; }
}
