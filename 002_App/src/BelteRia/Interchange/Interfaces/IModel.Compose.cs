/*
 * What the WinForms Compose dialog shows and settles on a model.
 */
namespace BelteRia.Interchange.Interfaces;

public partial interface IModel
{
    /// <summary>
    /// The model's id (DataBank Id), also carried by its associations.
    /// </summary>
    string ProgramId { get; set; }
    bool Meta { get; set; }
    bool Content { get; set; }
    /// <summary>
    /// User friendly alias of the DataBank.
    /// </summary>
    string Alias { get; set; }
}
