namespace BelteRia.Domain;

public sealed partial record AttributeDefinition
{
    public bool Skip { get; set; }
}
