/*
 * Pairs a tag name with its value in a mutable object. ReadHash and LinearId8 are fixed by the
 * constructor and default to 0 and "IDENTITY", and TypeId is re-read from EmbeddedData on each
 * access.
 */
namespace Ledger;

// ------------------------------------------------------------ //

// ------------------------------------------------------------ //

public sealed class AttributeTag : ITaggedValue
{
    // ------------------------------------------------------------ //
    public AttributeTag(String tag, String value, Int32 readHash = 0, String linearId8 = "IDENTITY")
    {
        this.Tag = tag;
        this.Value = value;
        this.ReadHash = readHash;
        this.LinearId8 = linearId8;
    }
    
    public String Tag { get; set; }
    public String Value { get; set; }

    public static Int32 TypeId => EmbeddedData.ReadInt32(10076);

    public Int32 ReadHash { get; }

    public String LinearId8 { get; }
}
