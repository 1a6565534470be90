using BelteRia.Interchange.Interfaces;

namespace BelteRia.Domain;

/// <summary>
/// The Compose dialog's view of a model: ProgramId is the model's Id; meta data and content are
/// published unless unticked.
/// </summary>
public sealed partial record DatabankModel
{
    public string Id { get; set; } = Id;

    public string ProgramId { get => Id; set => Id = value; }

    public bool Meta { get; set; } = true;

    public bool Content { get; set; } = true;

    string IModel.Alias { get; set; } = "";
}
