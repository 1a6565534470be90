/*
 * Holds one table column's metadata in a single mutable object and answers questions about the
 * column's role. The constructor copies every argument into a property. The role checks all follow
 * one path: ColumnMetadataStructure.Invoke(this) yields a value, ColumnSpecInterpret or ColumnSpecRestriction resolves
 * it, and the result is narrowed to Byte and compared with integers read from EmbeddedData at
 * fixed offsets. None of the checks read the stored properties directly, so their answers depend
 * only on what those helpers return for this instance.
 */
using BelteRia.Reference;


namespace Ledger;

// ------------------------------------------------------------ //

// ------------------------------------------------------------ //

public sealed partial class ColumnMetadata : IColumnDefinition
{
    // ------------------------------------------------------------ //
    public ColumnMetadata(Int32 key, String origin, String formal, String title, String? dictionary, String ns
    , Boolean skip, Collective collective, Boolean hidden, IEnumerable<ITaggedValue> attributeTags, IColumnInfo baseData, IColumnSpec structure
    , IColumnMetadata? basis
    , Int32 readHash = 0, String linearId8 = "IDENTITY")
    {
        this.Key = key;

        this.Origin     = origin;
        this.Formal     = formal;
        this.Title      = title;
        this.Dictionary = dictionary;
        this.Ns         = ns;
        this.Skip       = skip;

        this.Collective    = collective;
        this.Hidden        = hidden;
        // The caller's enumerable is stored by reference, so a lazily built sequence is enumerated
        // again each time AttributeTags is read.
        this.AttributeTags = attributeTags;
        
        this.BaseData   = baseData;
        this.Structure  = structure;
        
        this.Basis      = basis;
        
        // ReadHash and LinearId8 have only getters, so these assignments are the only place they
        // are set; omitted arguments leave 0 and "IDENTITY".
        this.ReadHash   = readHash;

        this.LinearId8  = linearId8;
    }
    
    // ------------------------------------------------------------ //
    // Linear Convention Properties
    // ------------------------------------------------------------ //

    public Int32 Key { get; set; }

    // ------------------------------------------------------------ //
    // Linear Type Properties
    // ------------------------------------------------------------ //

    public String Origin { get; set; }

    public String Formal { get; set; }

    public String Title { get; set; }

    public String? Dictionary { get; set; }

    public String Ns { get; set; }
    public Boolean Skip { get; set; }
    
    // ------------------------------------------------------------ //

    public Collective Collective { get; set; }
    public Boolean Hidden { get; set; }
    public IEnumerable<ITaggedValue> AttributeTags { get; set; }

    // ------------------------------------------------------------ //
    
    public IColumnInfo BaseData { get; set; }
    public IColumnSpec Structure { get; set; }

    // ------------------------------------------------------------ //

    public IColumnMetadata? Basis { get; set; }

    // ------------------------------------------------------------ //
    // Linear Extended Storage
    // ------------------------------------------------------------ //

    public static Int32 TypeId => EmbeddedData.ReadInt32(9972);

    public Int32 ReadHash { get; }

    public String LinearId8 { get; }

    /// <summary>
    /// SelectOrdinal and LegendOrdinal are not set by the constructor, so they stay 0 until
    /// assigned.
    /// </summary>
    public Int32 SelectOrdinal { get; set; }

    public Int32 LegendOrdinal { get; set; }

    // ------------------------------------------------------------ //

    public Stage CreateDescriptor()
    {
        Interpret interpret = ColumnSpecInterpret.Resolve(ColumnMetadataStructure.Invoke(this));

        // The resolved Byte is tested against two embedded values in order, and the first match
        // wins; a value matching neither falls through to the stage read at 9996.
        if ((Byte)interpret == EmbeddedData.ReadInt32(9976))
        {
            // In the first case a second resolution through ColumnSpecFusion picks the stage: a
            // Byte of 0 gives the value at 9988, and any other Byte gives the value at 9984.
            return (Stage)((Byte)ColumnSpecFusion.Resolve(ColumnMetadataStructure.Invoke(this)) == 0
                ? EmbeddedData.ReadInt32(9988)
                : EmbeddedData.ReadInt32(9984));
        }

        if ((Byte)interpret == EmbeddedData.ReadInt32(9980))
        {
            return (Stage)EmbeddedData.ReadInt32(9992);
        }

        return (Stage)EmbeddedData.ReadInt32(9996);
    }

    public Boolean IsKey()
    {
        // IsDictionary uses the same resolution but compares against 10040, so both checks can be
        // true at once only if the two embedded values are equal.
        return (Byte)ColumnSpecInterpret.Resolve(ColumnMetadataStructure.Invoke(this)) == EmbeddedData.ReadInt32(10000);
    }

    public Boolean IsOrigin()
    {
        if ((Byte)ColumnSpecInterpret.Resolve(ColumnMetadataStructure.Invoke(this)) != EmbeddedData.ReadInt32(10004))
        {
            // ColumnMetadataSkip's Boolean is mapped to 1 or 0 and compared with the value at 10008.
            // When the resolved Byte equals the value at 10004, the answer is instead whether the
            // value at 10012 is nonzero.
            return (ColumnMetadataSkip.Invoke(this) ? 1 : 0) == EmbeddedData.ReadInt32(10008);
        }

        return EmbeddedData.ReadInt32(10012) != 0;
    }

    public Boolean IsFormal()
    {
        if ((Byte)ColumnSpecRestriction.Resolve(ColumnMetadataStructure.Invoke(this)) != EmbeddedData.ReadInt32(10016))
        {
            // ColumnSpecRestriction.Resolve runs again here instead of reusing the first result. The method
            // is true when the Byte equals the value at 10020; when it equals 10016, the answer is
            // whether 10024 is nonzero.
            return (Byte)ColumnSpecRestriction.Resolve(ColumnMetadataStructure.Invoke(this)) == EmbeddedData.ReadInt32(10020);
        }

        return EmbeddedData.ReadInt32(10024) != 0;
    }

    public Boolean IsTitle()
    {
        if ((Byte)ColumnSpecRestriction.Resolve(ColumnMetadataStructure.Invoke(this)) != EmbeddedData.ReadInt32(10028))
        {
            // Same pattern as IsFormal, using 10028 for the early case, 10032 for the match and
            // 10036 for the early answer.
            return (Byte)ColumnSpecRestriction.Resolve(ColumnMetadataStructure.Invoke(this)) == EmbeddedData.ReadInt32(10032);
        }

        return EmbeddedData.ReadInt32(10036) != 0;
    }

    public Boolean IsDictionary()
    {
        return (Byte)ColumnSpecInterpret.Resolve(ColumnMetadataStructure.Invoke(this)) == EmbeddedData.ReadInt32(10040);
    }

    public Boolean IsNamespace()
    {
        return (Byte)ColumnSpecRestriction.Resolve(ColumnMetadataStructure.Invoke(this)) == EmbeddedData.ReadInt32(10044);
    }

    public Boolean IsSkipped()
    {
        if ((Byte)ColumnSpecRestriction.Resolve(ColumnMetadataStructure.Invoke(this)) != EmbeddedData.ReadInt32(10048)
            && (Byte)ColumnSpecRestriction.Resolve(ColumnMetadataStructure.Invoke(this)) != EmbeddedData.ReadInt32(10052)
            && (Byte)ColumnSpecRestriction.Resolve(ColumnMetadataStructure.Invoke(this)) != EmbeddedData.ReadInt32(10056))
        {
            // A Byte equal to any of 10048, 10052 or 10056 short-circuits to the nonzero test of
            // 10064; any other Byte is true only if it equals 10060, with up to four Resolve calls
            // per check.
            return (Byte)ColumnSpecRestriction.Resolve(ColumnMetadataStructure.Invoke(this)) == EmbeddedData.ReadInt32(10060);
        }

        return EmbeddedData.ReadInt32(10064) != 0;
    }

    public Boolean IsHidden()
    {
        // The equality with 10068 becomes 1 or 0 and is compared with 10072. If that value is 1
        // the test is plain, if it is 0 the test is inverted, and any other value always gives
        // false.
        return ((Byte)ColumnSpecRestriction.Resolve(ColumnMetadataStructure.Invoke(this)) == EmbeddedData.ReadInt32(10068) ? 1 : 0) == EmbeddedData.ReadInt32(10072);
    }
}
