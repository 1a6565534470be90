namespace BelteRia.Interchange.Interfaces;

public partial interface IModel
{
    /// <summary>
    /// Numbers the entities once they are all read.
    /// </summary>
    void Assign();
}
