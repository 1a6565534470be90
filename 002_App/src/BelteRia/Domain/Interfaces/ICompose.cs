namespace BelteRia.Domain.Interfaces;

/// <summary>
/// Rows of one entity being written for export (a DataWriter).
/// </summary>
public interface ICompose
{
}
