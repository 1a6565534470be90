/*
 * The structural attribute set RevisionWriter.Structured fills. A cell is kept under the last
 * part of its subject ("LinearDb.MetaBase.Attribute.Name" is kept as "Name"), the first value of a
 * name wins. A row is complete when its id parses and its operation is known, and a Create row
 * must also name its cursor and its field; a complete Create row is a structure, any other
 * complete row is content.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using BelteRia.Identity;
using BelteRia.Reference;

namespace Ledger;

public sealed partial class MetaAttribute : IStructural
{
    private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Returns false when the name was already written; the first value stays.
    /// </summary>
    public bool Write(string name, string value)
    {
        var key = name.Substring(name.LastIndexOf('.') + 1);
        if (values.ContainsKey(key))
        {
            return false;
        }
        values.Add(key, value);
        return true;
    }

    private string Text(string name) => values.TryGetValue(name, out var value) ? value : string.Empty;

    private bool IsCreate => Enum.TryParse(Text("OperationType"), true, out OperationType operation) && operation == OperationType.Create;

    public bool IsComplete => string.IsNullOrEmpty(Error);

    public bool IsStructure => IsComplete && IsCreate;

    public string Error
    {
        get
        {
            var missing = new List<string>();
            if (!ShortId.TryParse(Text("Id"), out _)) missing.Add("Id");
            if (!Enum.TryParse(Text("OperationType"), true, out OperationType _)) missing.Add("OperationType");
            if (IsCreate && string.IsNullOrEmpty(Cursor)) missing.Add("Cursor");
            if (IsCreate && string.IsNullOrEmpty(Name)) missing.Add("Name");
            return missing.Count == 0 ? string.Empty : $"Structural instruction incomplete, missing '{string.Join("', '", missing)}'";
        }
    }

    public ShortId Id => ShortId.TryParse(Text("Id"), out var id) ? id : ShortId.Empty;

    public ShortId ParentId => ShortId.TryParse(Text("ParentId"), out var id) ? id : ShortId.Empty;

    public string Name => Text("Name");

    public string Caption => Text("Caption");

    public Primitive Kind => Enum.TryParse(Text("Kind"), true, out Primitive kind) ? kind : Primitive.Unknown;

    public int Length => int.TryParse(Text("Length"), NumberStyles.Integer, CultureInfo.InvariantCulture, out var length) ? length : 0;

    public int Version => int.TryParse(Text("Version"), NumberStyles.Integer, CultureInfo.InvariantCulture, out var version) ? version : 0;

    public string Cursor => Text("Cursor");

    public string Route => Text("Route");
}
