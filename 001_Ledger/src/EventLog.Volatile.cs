/*
 * Builds four record contracts in one shared namespace and group, each given a combined code from
 * its namespace, class and group ids. Each contract's fields are built as descriptors whose
 * settings are read from embedded data at fixed offsets. Reference fields take another contract's
 * combined code as their target, so all four codes are computed before any field list. The
 * contracts are returned as one collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BelteRia.Identity;
using BelteRia.Reference;

namespace Ledger;

public sealed partial class EventLog : BindingBase
{
    /// <summary>
    /// The result order is data, cell, symbol, instance; each call builds new descriptors from the
    /// embedded data.
    /// </summary>
    private static IEnumerable<IProgramDescriptor> Volatile()
    {
        const string StrNsInterchangeVolatile = "BelteRia.Interchange.Volatile";
        var     idNsItcVltl           = new ShortId("VOLATILE");
        // Each class id starts as default and is then filled by Id8Assigner from its
        // eight-character text, passed by ref.
        ShortId idSchemaClassRecord   = default;
        Id8Assigner.Assign(ref idSchemaClassRecord, "NL5TJF36");
        ShortId idSchemaClassData     = default;
        Id8Assigner.Assign(ref idSchemaClassData, "45L1WOIJ");
        ShortId idSchemaClassCell     = default;
        Id8Assigner.Assign(ref idSchemaClassCell, "MU1MQLMA");
        ShortId idSchemaClassSymbol   = default;
        Id8Assigner.Assign(ref idSchemaClassSymbol, "08SDWZ0W");
        ShortId idSchemaClassInstance = default;
        Id8Assigner.Assign(ref idSchemaClassInstance, "6FSTSIPO");

        // Every code combines the same namespace and group values with one class value, so the
        // class id alone tells the four codes apart. These codes must exist before the field
        // lists, because reference fields point at them.
        var codeData     = ByteHelper.Combine(IdentityConverter.ToValue(idNsItcVltl), IdentityConverter.ToValue(idSchemaClassData),     IdentityConverter.ToValue(idSchemaClassRecord));
        var codeCell     = ByteHelper.Combine(IdentityConverter.ToValue(idNsItcVltl), IdentityConverter.ToValue(idSchemaClassCell),     IdentityConverter.ToValue(idSchemaClassRecord));
        var codeSymbol   = ByteHelper.Combine(IdentityConverter.ToValue(idNsItcVltl), IdentityConverter.ToValue(idSchemaClassSymbol),   IdentityConverter.ToValue(idSchemaClassRecord));
        var codeInstance = ByteHelper.Combine(IdentityConverter.ToValue(idNsItcVltl), IdentityConverter.ToValue(idSchemaClassInstance), IdentityConverter.ToValue(idSchemaClassRecord));

        // Plain fields take 32 bytes of embedded data and reference fields take 28, so offsets
        // step by 32 (25032 to 25192) and then by 28 (25192, 25220, 25248).
        var dataFields = new Collection<IFieldDescriptor4>{
            Field("2HUPDLUC",          "LinearId8", 25032),
            Field("THP0EWGJ",          "TxId",      25064),
            Field("M4D6V3OS",          "TnId",      25096),
            Field("K19FV5AW",          "Effective", 25128),
            Field("VEKEPZ1C",          "Statement", 25160),
            ReferenceField("0XQIA9HR", "Origins",   25192, codeCell),
            ReferenceField("CTKCH3BP", "Legend",    25220, codeSymbol),
            ReferenceField("57T7WQDY", "Instances", 25248, codeInstance),
        };
        // The contract reads two ints, so its block is 8 bytes: 25276 plus 8 gives 25284, where
        // the cell fields begin.
        var data = Contract(idNsItcVltl, idSchemaClassData, idSchemaClassRecord, codeData, "Data", StrNsInterchangeVolatile, dataFields, 25276);

        var cellFields = new Collection<IFieldDescriptor4>{
            Field("DR1EJFMP", "LinearId8", 25284),
            Field("NUSXGKO6", "Key",       25316),
            Field("5Q58F7GV", "Value",     25348),
        };
        // Three plain fields at 25284, 25316 and 25348 end at 25380, and this contract's 8 bytes
        // lead to 25388 for symbol.
        var cell = Contract(idNsItcVltl, idSchemaClassCell, idSchemaClassRecord, codeCell, "Cell", StrNsInterchangeVolatile, cellFields, 25380);

        var symbolFields = new Collection<IFieldDescriptor4>{
            Field("PKO17FGR", "LinearId8", 25388),
            Field("HMWELDA3", "Key",       25420),
            Field("X36N3KZD", "Origin",    25452),
            Field("CS73YD5M", "Subject",   25484),
            Field("0KL60562", "Ordinal",   25516),
        };
        var symbol = Contract(idNsItcVltl, idSchemaClassSymbol, idSchemaClassRecord, codeSymbol, "Symbol", StrNsInterchangeVolatile, symbolFields, 25548);

        var instanceFields = new Collection<IFieldDescriptor4>{
            Field("ZOGV6175",          "LinearId8", 25556),
            Field("EWU545O5",          "Origin",    25588),
            Field("L92UVC4G",          "Operation", 25620),
            ReferenceField("B569W106", "Cells",     25652, codeCell),
        };
        var instance = Contract(idNsItcVltl, idSchemaClassInstance, idSchemaClassRecord, codeInstance, "Instance", StrNsInterchangeVolatile, instanceFields, 25680);

        // The instance contract at 25680 ends the embedded blocks that this method reads.
        return new Collection<IProgramDescriptor>{ data, cell, symbol, instance };

        // The first argument is a checksum of the bytes of the id's value, so equal field ids give
        // equal checksums. This reads eight ints at offset through offset+28, and the one at
        // offset+20 fills the slot that ReferenceField fills with its target.
        static FieldDescriptor Field(string id, string name, int offset)
            => new FieldDescriptor(ByteHelper.Checksum(BitConverter.GetBytes(IdentityConverter.ToValue(new ShortId(id)))), id,
                EmbeddedData.ReadInt32(offset), (Primitive)(byte)EmbeddedData.ReadInt32(offset + 4), name,
                (Collective)(byte)EmbeddedData.ReadInt32(offset + 8), EmbeddedData.ReadInt32(offset + 12) != 0,
                (OrphanKind)(byte)EmbeddedData.ReadInt32(offset + 16), EmbeddedData.ReadInt32(offset + 20),
                (Cardinality)(byte)EmbeddedData.ReadInt32(offset + 24), null, EmbeddedData.ReadInt32(offset + 28), "IDENTITY");

        // The target code takes the place of the int that Field reads at offset+20. Because of
        // that, the later reads move up by four bytes: cardinality comes from offset+20 and the
        // last int from offset+24.
        static FieldDescriptor ReferenceField(string id, string name, int offset, int target)
            => new FieldDescriptor(ByteHelper.Checksum(BitConverter.GetBytes(IdentityConverter.ToValue(new ShortId(id)))), id,
                EmbeddedData.ReadInt32(offset), (Primitive)(byte)EmbeddedData.ReadInt32(offset + 4), name,
                (Collective)(byte)EmbeddedData.ReadInt32(offset + 8), EmbeddedData.ReadInt32(offset + 12) != 0,
                (OrphanKind)(byte)EmbeddedData.ReadInt32(offset + 16), target,
                (Cardinality)(byte)EmbeddedData.ReadInt32(offset + 20), null, EmbeddedData.ReadInt32(offset + 24), "IDENTITY");

        // The three ids are passed as formatted text, not as raw ShortId values. A nonzero int at
        // the offset becomes the boolean, and offset+4 gives the last int.
        static ContractDescriptor Contract(ShortId ns, ShortId id, ShortId group, int code, string name, string nsText,
            Collection<IFieldDescriptor4> fields, int offset)
            => new ContractDescriptor(IdFormatter.Format(ns), IdFormatter.Format(id), IdFormatter.Format(group), code, name, nsText,
                EmbeddedData.ReadInt32(offset) != 0, fields, EmbeddedData.ReadInt32(offset + 4), "IDENTITY");
    }
}
