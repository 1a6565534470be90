/*
 * Turns one definition file into one model added to the mapped item. ImportFile validates the path
 * with TryGetFileInfo, then parses and type-checks the content with TryGetFileData. It then builds
 * a DatabankModel whose entity list comes from Derive. Every step reports problems into the
 * caller's shared faults collection and returns false, so ImportFile stops at the first failing
 * step. Derive works in two passes: it first builds every entity with a generated key attribute,
 * then links reference attributes to the key of the entity they name. The two serialize methods
 * map a finished model through a DataWriter and commit its first model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using BelteRia.Domain;
using BelteRia.Domain.Interfaces;
using BelteRia.Identity;
using BelteRia.Interchange;
using BelteRia.Interchange.Interfaces;
using BelteRia.Reference;
using Newtonsoft.Json;

namespace App.DatabankImport;

public sealed class DatabankImporter : DataBankMapper
{
    public DatabankImporter()
    {
    }

    /// <summary>
    /// Type names in this list skip the entity lookup in TryGetFileData and are compared
    /// case-insensitively; any other DataType must exactly match a resolved entity name.
    /// ToPrimitive later maps these names to a Primitive.
    /// </summary>
    private static readonly Collection<string> PrimitiveStrings = new()
    {
        "Facet", "WholeNumber", "Money", "Boolean", "Char", "SByte", "Byte", "Int16", "UInt16", "Int32", "UInt32",
        "Int64", "UInt64", "Single", "Double", "Decimal", "DateTime", "String", "Sentence", "Guid", "Bytes"
    };

    public override byte[]? GetSchemaBuf(IModel model, bool quotes, CancellationToken cancellationToken) =>
        SerializeToBytes(model, quotes, cancellationToken);

    public override IEnumerable<byte[]> Buf(Id8 modelId, Id8 dataId, string module, IEntity entity, int limit,
        CancellationToken cancellationToken) => QueryBytes(modelId, dataId, module, entity, limit, cancellationToken);

    public IEnumerable<IMapped> GetMappedItems(CancellationToken cancellationToken)
    {
        return Array.Empty<IMapped>();
    }

    /// <summary>
    /// Returns false with faults filled in when the path, content, type names or namespace fail. It
    /// throws OperationCanceledException if cancellation was requested once parsing is done. The
    /// new model is added to item.Models only when the method returns true.
    /// </summary>
    public bool ImportFile(IMapped item, int userId, Chat listener, Collection<string> faults,
        CancellationToken cancellationToken)
    {
        if (!TryGetFileInfo(item, faults, out var file))
            return false;
        if (!TryGetFileData(faults, file, out var data))
            return false;

        // FileInfo.DirectoryName and Directory are null when the path is a root directory, so this
        // guards the Location rewrite below.
        if (file is null || file.DirectoryName is null || file.Directory is null)
        {
            faults.Add("Unable to resolve file path: " + item.Location);
            return false;
        }

        // The same actor count is shown for both models and entities in the progress text.
        var warningCount = data.Actors.Count;

        listener.OnProgress(this,
            $"Processing: {warningCount} models, {warningCount} entities, 0 records");

        // Cancellation is checked only here, after the file has been read and validated; the model
        // build below runs to the end once started.
        cancellationToken.ThrowIfCancellationRequested();
        // This fork id and the from id below go both into the model and into every association
        // Derive creates, so both sides carry the same pair of values.
        var fileFork = Id8.GetNext();

        // Empty segments are dropped: "Org.Sales" gives ["Org","Sales"] and use becomes "Sales",
        // while "." or "" gives no segments and a fault.
        var ns = data.Namespace.Split('.', StringSplitOptions.RemoveEmptyEntries);
        if (ns.Length == 0)
        {
            faults.Add($"Namespace required for DataBank: {data.Namespace}");
            return false;
        }
        
        var from = Id8.GetNext();
        var use = ns[^1];
        var faultCount = faults.Count;

        // Derive runs while the constructor arguments are evaluated, so the entities are built
        // before the model exists; its module name is the last namespace segment.
        var m = new DatabankModel(DateTime.UtcNow, 
            from.ToString(), 
            data.Namespace,
            0,
            fileFork.ToString(),
            Id8.GetNext().ToString(),
            file.Name,
            use,
            data.Namespace,
            AllRelations: false,
            Remark: false,
            Derive(data, data.Namespace, use, from.ToString(), fileFork.ToString(), faults),
            Ranges: new Collection<IRange>(),
            Programs: new Collection<IProgramTag>(),
            Tags: new Collection<IModelTag>(),
            Alias: 0,
            Timeline: Id8.GetNext().ToString());

        if (faults.Count != faultCount)
            return false;

        listener.OnProgress(this, "Assigning identifiers");

        m.Assign();

        // mark the principal entity
        using var entities = m.Entities.GetEnumerator();
        // Only the first entity whose EntityName matches Principal exactly is marked; all others
        // keep Affiliate.None from Derive, and if none match, nothing is marked.
        while (entities.MoveNext())
        {
            var entity = entities.Current;

            if (string.CompareOrdinal(entity.EntityName, data.Principal) == 0)
            {
                entity.Extends = Affiliate.BelteRia;
                break;
            }
        }

        // Ordinal, so case-sensitive. Example: Name "Sales" with file /banks/Sales/bank.json gives
        // /banks/Sales; Name "Hr" with the same file gives /banks/Sales/Hr.
        item.Location = string.CompareOrdinal(item.Name, file.Directory.Name) == 0
            ? file.DirectoryName
            : Path.Combine(file.DirectoryName, item.Name);

        item.Models.Add(m);
        return true;
    }

    /// <summary>
    /// Uses invariant culture so number and date text does not depend on the machine's culture.
    /// First() throws InvalidOperationException if Map left the writer with no models.
    /// </summary>
    public IData? SerializeToData(IModel parse, bool quotes, CancellationToken quoteToken)
    {
        var store = new DataWriter(CultureInfo.InvariantCulture, quotes);

        store.Map(parse, quotes, quoteToken);

        return store.Commit(store.Models.First(), Id8.GetNext());
    }

    /// <summary>
    /// Same mapping as SerializeToData, but Commit is given Mime.Json and returns bytes instead of
    /// an IData.
    /// </summary>
    public byte[]? SerializeToBytes(IModel parse, bool quotes, CancellationToken quoteToken)
    {
        var store = new DataWriter(CultureInfo.InvariantCulture, quotes);

        store.Map(parse, quotes, quoteToken);

        return store.Commit(Mime.Json, store.Models.First(), Id8.GetNext());
    }

    /// <summary>
    /// Always returns an empty collection, whatever the arguments are.
    /// </summary>
    public IEnumerable<IData> QueryData(Id8 workId, Id8 clientId, string command, IEntity entity,
        int minutes, CancellationToken cancellationToken)
    {
        return new Collection<IData>();
    }

    /// <summary>
    /// Always returns an empty collection, whatever the arguments are.
    /// </summary>
    public IEnumerable<byte[]> QueryBytes(Id8 taskId, Id8 clientId, string command, IEntity entity,
        int minutes, CancellationToken cancellationToken)
    {
        return new Collection<byte[]>();
    }

    /// <summary>
    /// On every failure it sets file to null, adds exactly one fault naming the path and returns
    /// false; it returns true only for a file that exists.
    /// </summary>
    private static bool TryGetFileInfo(IMapped handle, ICollection<string> faults,
        out FileInfo? file)
    {
        if (string.IsNullOrWhiteSpace(handle.Location))
        {
            faults.Add("Path required but not supplied");
            file = null;
            return false;
        }

        try
        {
            file = new FileInfo(handle.Location);
        }
        catch (Exception exception)
        {
            // The case order matters: ArgumentNullException derives from ArgumentException, so it
            // must be tested first or it would be caught by the broader case.
            switch (exception)
            {
                case ArgumentNullException:
                    faults.Add("The path entered is empty or contains invalid characters:: " + handle.Location);
                    break;
                case UnauthorizedAccessException:
                    faults.Add("The path entered is inaccessible: " + handle.Location);
                    break;
                case ArgumentException:
                    faults.Add("The path entered is inaccessible: " + handle.Location);
                    break;
                case PathTooLongException:
                    faults.Add("The path entered is too long: " + handle.Location);
                    break;
                case NotSupportedException:
                    faults.Add("The path entered contains invalid characters: " + handle.Location);
                    break;
                default:
                    faults.Add("The path entered is invalid: " + handle.Location);
                    break;
            }

            file = null;
            return false;
        }

        // FileInfo.Exists is also false when the path names a directory, so a folder path ends
        // here with the does-not-exist fault.
        if (file.Exists)
            return true;

        faults.Add("The file does not exist: " + handle.Location);
        return false;
    }

    /// <summary>
    /// Reads the whole file as text and deserializes it. A null result or a missing Actors list
    /// becomes a schema fault, and any read or parse exception becomes a fault holding its message.
    /// </summary>
    private static bool TryGetFileData(ICollection<string> faults, FileSystemInfo file, out Databank? data)
    {
        data = null;

        try
        {
            var content = File.ReadAllText(file.FullName);
            data = JsonConvert.DeserializeObject<Databank>(content);
            if (data?.Actors is null)
            {
                faults.Add("Deserialization failed, schema does not conform to template.");
                return false;
            }
        }
        catch (Exception ex)
        {
            faults.Add(ex.Message);
            return false;
        }

        var entityNames = new Collection<string>();
        // Valid fills entityNames with the canonical entity names, which the type check below uses
        // as the set of valid reference targets.
        if (!data.Valid(faults, entityNames))
            return false;

        // Any fault present stops here, even when Valid itself returned true.
        if (faults.Count != 0)
            return false;

        // The check stops at the first unknown type across all actors, so at most one type fault
        // is reported per call.
        var foundPrimitiveMismatch = false;
        foreach (var model in data.Actors)
        {
            foreach (var attribute in model.Characteristics)
            {
                if (PrimitiveStrings.Contains(attribute.DataType, StringComparer.OrdinalIgnoreCase))
                    continue;

                // TypeResolved is written only for non-primitive names, and Derive uses it to
                // treat the attribute as an entity reference. Example: with entity
                // "Org.Sales.Customer", the DataType "Org.Sales.Customer" resolves but
                // "org.sales.customer" does not.
                attribute.TypeResolved = entityNames.Contains(attribute.DataType, StringComparer.Ordinal);
                if (attribute.TypeResolved)
                    continue;

                faults.Add($"Attribute.DataType '{attribute.DataType}' not a recognized Primitive or fully qualified Entity reference.");

                foundPrimitiveMismatch = true;
                break;
            }

            if (foundPrimitiveMismatch)
                break;
        }

        return faults.Count == 0;
    }


    /// <summary>
    /// Returns the entities in key order of the SortedList, not in file order. SortedList.Add
    /// throws ArgumentException if two actors share a name. An unresolved reference in the second
    /// pass adds a fault and empties the whole result.
    /// </summary>
    private static IEnumerable<IEntity> Derive(Databank data,
        string ns,
        string module,
        string from,
        string fork,
        Collection<string> faults)
    {
        var temp = new SortedList<string, IEntity>();

        // first pass - create entities, map child attributes and basis of composition
        foreach (var entity in data.Actors)
        {
            // Example: namespace "Org.Sales" and entity "Order" give "Org.Sales.Order", and its
            // attribute "Total" gets the path "Org.Sales.Order.Total".
            var path = $"{ns}.{entity.EntityName}";
            // The key attribute is always added first, so Features[0] is the key that the second
            // pass links to. The declared attributes are then numbered from 1 through
            // recordCounter.
            var primary = InitializePrimaryKeyAttribute(path);
            var recordCounter = 0;

            var map = new Collection<IAttribute>
            {
                primary
            };

            foreach (var attribute in entity.Characteristics)
            {
                // A resolved entity reference comes back as Primitive.Object, whatever its name
                // is.
                var dataType = ToPrimitive(attribute.DataType, attribute.TypeResolved, out var isSentence);
                var resolve = Assess(dataType);
                var class3 = AssessCollective(attribute.Cardinality);
                // AllowNull must have a value, since Nullable.Value throws
                // InvalidOperationException when it is null. True gives ZeroOrOne and a
                // non-required basis flag; false gives ExactlyOne.
                var cardinality = attribute.AllowNull.Value ? Cardinality.ZeroOrOne : Cardinality.ExactlyOne;
                var interpret = isSentence ? Interpret.Sentence : Interpret.Attribute;
                var attribute1 = new AttributeDefinition(++recordCounter,
                    attribute.AttributeName,
                    attribute.AttributeName,
                    "",
                    "",
                    $"{path}.{attribute.AttributeName}",
                    false,
                    class3,
                    true, // syncStatus
                    new Collection<IAttributeTag>(), // tags
                    InitializeDataTypeAttribute(dataType, attribute.DataType, isSentence),
                    new StructureInfo(cardinality, resolve, 
                        interpret, Restriction.None, null, 0, 
                        Id8.GetNext().ToString()),
                    new BasisInfo(false, !attribute.AllowNull.Value, false, attribute.TypeResolved, null, 0,
                        Id8.GetNext().ToString()),
                    0,
                    Id8.GetNext().ToString());

                map.Add(attribute1);
            }

            var entity1 = new EntityDefinition(module,
                module,
                entity.EntityName,
                entity.EntityName,
                "",
                "",
                path,
                false, // mdmMasterData
                true, // syncStatus
                Affiliate.None,
                new Collection<IElementTag>(), // tags
                map,
                new Collection<IAssociate>(),
                0,
                Id8.GetNext().ToString());
            temp.Add(path, entity1);
        }

        // second pass - one-way associations to referenced entities
        foreach (var entity in temp)
        {
            // Every entity gets a fresh list, so an entity with no references ends up with an
            // empty Dependents list.
            var associations = new Collection<IAssociate>();
            foreach (var attribute in entity.Value.Features)
            {
                // The key attribute is built with a null basis, so this pattern skips it along
                // with every attribute whose IsBasis is false.
                if (attribute.Basis is not {IsBasis: true}) continue;
                // For Object types, BaseData.Name keeps the raw DataType string, so a reference
                // finds its target only when that string equals an entity path key such as
                // "Org.Sales.Customer".
                if (!temp.TryGetValue(attribute.BaseData.Name, out var child))
                {
                    faults.Add($"Cannot resolve reference: {attribute.BaseData.Name} in {entity.Value.EntityName}");
                    return Array.Empty<IEntity>();
                }

                // The association pairs the referencing attribute's Fork with the target's key
                // Fork, which always sits at index 0.
                var source = child.Features[0];
                associations.Add(new AssociateDefinition(Id8.GetNext().ToString(), from,
                    entity.Value.Fork, child.Fork, fork,
                    Cardinality.ZeroOrOne, AggLock.Exclusive, 
                    new Collection<IAssociateTag>(),
                    new IAssociation[1]
                    {
                        new AssociationDefinition(attribute.Fork, source.Fork, 0, Id8.GetNext().ToString())
                    },
                    0, Id8.GetNext().ToString()));
            }

            entity.Value.Dependents = associations;
        }

        return temp.Values;
    }

    /// <summary>
    /// When typeResolved is false, the name is lower-cased and matched, so "Money", "money" and
    /// "MONEY" all give Decimal. Aliases: wholenumber gives Int32, autonumber gives Int64, money
    /// gives Decimal, facet gives String, and sentence gives String with isSentence set. An unknown
    /// name throws ArgumentOutOfRangeException.
    /// </summary>
    private static Primitive ToPrimitive(string primitiveStr, bool typeResolved, out bool isSentence)
    {
        isSentence = false;

        if (typeResolved)
            return Primitive.Object;

        var value = primitiveStr.ToLowerInvariant();
        switch (value)
        {
            case "boolean":
                return Primitive.Boolean;
            case "char":
                return Primitive.Char;
            case "sbyte":
                return Primitive.SByte;
            case "byte":
                return Primitive.Byte;
            case "int16":
                return Primitive.Int16;
            case "uint16":
                return Primitive.UInt16;
            case "int32":
            case "wholenumber":
                return Primitive.Int32;
            case "uint32":
                return Primitive.UInt32;
            case "int64":
            case "autonumber":
                return Primitive.Int64;
            case "uint64":
                return Primitive.UInt64;
            case "single":
                return Primitive.Single;
            case "double":
                return Primitive.Double;
            case "decimal":
            case "money":
                return Primitive.Decimal;
            case "datetime":
                return Primitive.DateTime;
            case "time":
                return Primitive.TimeOnly;
            case "string":
            case "facet":
                return Primitive.String;
            case "sentence":
                isSentence = true;
                return Primitive.String;
            case "guid":
                return Primitive.Guid;
            case "bytes":
                return Primitive.Bytes;
            case "lid8":
                return Primitive.Id8;
            case "datetimeoffset":
                return Primitive.DateTimeOffset;
            case "timespan":
                return Primitive.TimeSpan;
            case "geography":
                return Primitive.Geography;
            case "geometry":
                return Primitive.Geometry;
            case "biometric":
                return Primitive.Biometric;
            case "genetic":
                return Primitive.Genetic;
            case "empty":
                return Primitive.Empty;
            case "dbnull":
                return Primitive.DbNull;
            case "object":
                return Primitive.Object;
            default:
                throw new ArgumentOutOfRangeException("primitive", primitiveStr,
                    "unknown Primitive string value");
        }
    }

    /// <summary>
    /// The name stays as given only for Object, which keeps the entity path for the lookup in
    /// Derive's second pass; every other primitive is renamed to its enum name. Primitives without
    /// a storage type, such as TimeOnly from "time", throw here.
    /// </summary>
    private static BaseDataInfo InitializeDataTypeAttribute(Primitive primitive, string primitiveStr, bool isSentence)
    {
        BaseDataType nativeCode;
        var length = 0;
        var precision = 0;
        var scale = 0;

        if (primitive != Primitive.Object)
            primitiveStr = primitive.ToString();

        switch (primitive)
        {
            case Primitive.Object:
                nativeCode = BaseDataType.NVarChar;
                length = 255;
                break;
            case Primitive.Boolean:
                nativeCode = BaseDataType.TinyInt;
                break;
            case Primitive.Char:
                nativeCode = BaseDataType.Char;
                break;
            case Primitive.SByte:
            case Primitive.Byte:
                nativeCode = BaseDataType.TinyInt;
                break;
            case Primitive.Int16:
            case Primitive.UInt16:
                nativeCode = BaseDataType.SmallInt;
                break;
            case Primitive.Int32:
            case Primitive.UInt32:
                nativeCode = BaseDataType.Int;
                break;
            case Primitive.Int64:
            case Primitive.UInt64:
            case Primitive.Id8:
                nativeCode = BaseDataType.BigInt;
                break;
            case Primitive.Single:
                nativeCode = BaseDataType.Real;
                precision = 24;
                scale = 0;
                break;
            case Primitive.Double:
                nativeCode = BaseDataType.Float;
                precision = 53;
                scale = 0;
                break;
            case Primitive.Decimal:
                nativeCode = BaseDataType.Decimal;
                precision = 19;
                scale = 4;
                break;
            case Primitive.DateTime:
                nativeCode = BaseDataType.DateTime;
                break;
            case Primitive.TimeSpan:
                nativeCode = BaseDataType.Time;
                break;
            // Plain strings get length 255; a Sentence gets -1, the same marker Bytes uses for
            // unbounded length.
            case Primitive.String:
                nativeCode = BaseDataType.NVarChar;
                length = isSentence ? -1 : 255;
                break;
            case Primitive.Guid:
                nativeCode = BaseDataType.UniqueIdentifier;
                break;
            case Primitive.DateTimeOffset:
                nativeCode = BaseDataType.DateTimeOffset;
                break;
            case Primitive.Bytes:
                nativeCode = BaseDataType.VarBinary;
                length = -1;
                break;
            case Primitive.Empty:
            case Primitive.DbNull:
            case Primitive.TimeOnly:
            case Primitive.Geography:
            case Primitive.Geometry:
            case Primitive.Biometric:
            case Primitive.Genetic:
            case Primitive.Unhandled:
                throw new Exception($"Primitive not supported {primitive}");
            default:
                throw new ArgumentOutOfRangeException("primitive", primitive, "unsupported Primitive");
        }

        return new BaseDataInfo(primitiveStr, (int) nativeCode, length, precision, scale,
            primitive.ToString(), 0, "IDENTITY");
    }

    /// <summary>
    /// Groups each primitive into a Fusion category: entity references (Object) fall in with the
    /// text types, and all the unsupported primitives give Sequential.
    /// </summary>
    private static Fusion Assess(Primitive type)
    {
        switch (type)
        {
            case Primitive.Boolean:
                return Fusion.Boolean;
            case Primitive.Object:
            case Primitive.Char:
            case Primitive.String:
            case Primitive.Bytes:
                return Fusion.Phrase;
            case Primitive.Guid:
                return Fusion.Pervasive;
            case Primitive.SByte:
            case Primitive.Byte:
            case Primitive.Int16:
            case Primitive.UInt16:
            case Primitive.Int32:
            case Primitive.UInt32:
            case Primitive.Int64:
            case Primitive.UInt64:
            case Primitive.Id8:
                return Fusion.Whole;
            case Primitive.Single:
            case Primitive.Double:
            case Primitive.Decimal:
                return Fusion.Decimal;
            case Primitive.DateTime:
                return Fusion.DateTime;
            case Primitive.TimeSpan:
                return Fusion.Standard;
            case Primitive.DateTimeOffset:
                return Fusion.Mutable;
            case Primitive.Empty:
            case Primitive.DbNull:
            case Primitive.TimeOnly:
            case Primitive.Geography:
            case Primitive.Geometry:
            case Primitive.Biometric:
            case Primitive.Genetic:
            case Primitive.Unhandled:
                return Fusion.Sequential;
            default:
                return Fusion.Other;
        }
    }

    /// <summary>
    /// Lower-cases the text and then compares it ordinally, so "List" and "LIST" both give
    /// Collective.List. Any other word throws ArgumentOutOfRangeException.
    /// </summary>
    private static Collective AssessCollective(string text)
    {
        Collective collective;
        var key = text.ToLowerInvariant();
        if (key.EqualsOrdinal("none"))
            collective = Collective.Absent;
        else if (key.EqualsOrdinal("enum"))
            collective = Collective.Enumerated;
        else if (key.EqualsOrdinal("array"))
            collective = Collective.Array;
        else if (key.EqualsOrdinal("enumerable"))
            collective = Collective.Enumerable;
        else if (key.EqualsOrdinal("collection"))
            collective = Collective.Collection;
        else if (key.EqualsOrdinal("list"))
            collective = Collective.List;
        else
            throw new ArgumentOutOfRangeException("collective", text, "unsupported Collective");

        return collective;
    }

    /// <summary>
    ///     This assigns the IDL-compliant model reference.
    /// </summary>
    /// <param name="path">entity path</param>
    /// <returns>attribute row</returns>
    private static AttributeDefinition InitializePrimaryKeyAttribute(string path)
    {
        // Draws a fresh Id8 for every call, so each entity's key attribute gets its own fork.
        return InitializePrimaryKeyAttribute(Id8.GetNext(), path);
    }

    /// <summary>
    ///     This assigns the IDL-compliant model reference.
    /// </summary>
    /// <param name="fork">attribute fork</param>
    /// <param name="path">entity path</param>
    /// <returns>attribute row</returns>
    private static AttributeDefinition InitializePrimaryKeyAttribute(Id8 fork, string path)
    {
        // Ordinal 0 keeps the key ahead of the attributes, which are numbered from 1. Its type is
        // a non-sentence String, so it gets NVarChar with length 255, and its fork string is the
        // target Fork that associations point to.
        return new AttributeDefinition(
            0,
            "BelteRiaId",
            "LinearId8",
            "Unique identifier",
            $"{path} unique identifier",
            $"{path}.LinearId8",
            true, // the primary key attribute for IDL
            Collective.Absent, // the collective property (adjunct-to-primary)
            false, // mdmMasterData
            new Collection<IAttributeTag>(), // tags
            InitializeDataTypeAttribute(Primitive.String, "String", false),
            new StructureInfo(Cardinality.ExactlyOne, Fusion.Sequential, Interpret.Attribute, Restriction.None,
                null, 0, Id8.GetNext().ToString()),
            null,
            0,
            fork.ToString());
    }
}
