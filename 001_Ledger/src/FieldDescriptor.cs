/*
 * Holds one field's settings: its hash and id, ordinal, primitive kind, name, collection kind,
 * required flag, relativity, the key of a nested descriptor, and cardinality. Every constructor
 * argument except ReadHash and LinearId8 can be changed after construction; those two are fixed
 * once built.
 */
using BelteRia.Reference;

namespace Ledger;

public sealed class FieldDescriptor : 
    IFieldDescriptor4
{
    public FieldDescriptor(
        int fidHash,
        string fieldId,
        int ordinal,
        Primitive primitive,
        string name,
        Collective collective,
        bool required,
        OrphanKind relativity,
        int pcr,
        Cardinality cardinality,
        string? formal,
        int readHash = 0,
        string linearId8 = "IDENTITY")
    {
        FidHash = fidHash;
        FieldId = fieldId;
        Ordinal = ordinal;
        Primitive = primitive;
        Name = name;
        Collective = collective;
        Required = required;
        Relativity = relativity;
        Pcr = pcr;
        Cardinality = cardinality;
        Formal = formal;
        ReadHash = readHash;
        LinearId8 = linearId8;
    }

    public int FidHash { get; set; }
    public string FieldId { get; set; }
    public int Ordinal { get; set; }
    public Primitive Primitive { get; set; }
    public string Name { get; set; }
    public Collective Collective { get; set; }
    public bool Required { get; set; }
    public OrphanKind Relativity { get; set; }
    public int Pcr { get; set; }
    public Cardinality Cardinality { get; set; }

    public string? Formal { get; set; }

    /// <summary>
    /// Static, so all instances share the same key from EmbeddedData, and a by-name lookup of
    /// PcrHash on the type can read it without an instance.
    /// </summary>
    public static int PcrHash => EmbeddedData.ReadInt32(34108);

    /// <summary>
    /// True for the list and array kinds, and also for the Bytes primitive whatever its Collective
    /// is.
    /// </summary>
    public bool Collection => Collective is Collective.OneList or Collective.OneArray ||
                              Primitive == Primitive.Bytes;

    /// <summary>
    /// Relies on enum declaration order: every Collective member declared after NotSet counts as a
    /// reference, so inserting new members changes this result.
    /// </summary>
    public bool Reference => Collective > Collective.NotSet;

    public int ReadHash { get; }

    public string LinearId8 { get; }
}
