/*
 * Represents one model table as an IModelEntity and turns its key column list, Primary, into SQL
 * Server query text. The order of Primary decides both the select list and the ordinal stamped on
 * each column. GetDisplayName writes those ordinals and GetPath reads them back as ColumnKey, so
 * GetDisplayName must run first for the keys to match the select list. GetPath and GetSignature
 * build row-count and distinct-value scripts for the same table. Every identifier passes through
 * QuoteName and every literal through QuoteText before it is spliced into SQL, and each builder
 * returns an empty string when Include is false.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BelteRia.Reference;

namespace Ledger;

/// <summary>
/// Holds mutable table metadata: every value except ReadHash and LinearId8 can be replaced after
/// construction, including the three column collections.
/// </summary>
public sealed class SqlColumnDescriptor : IModelEntity
{
    private string    _schema;
    private string    _schemaFormal;
    private string    _origin;
    private string    _formal;
    private string    _title;
    private string?   _dictionary;
    private string    _ns;
    private bool      _include;
    private bool      _partial;
    private Affiliate _affiliate;
    
    private IEnumerable<ITagPair>           _elementTags;
    private Collection<IColumnDefinition>   _attributes;
    private IEnumerable<IAssociationRecord> _associates;

    private IModelEntity?                 _hierarchy;
    private int                           _originOrdinal;
    /// <summary>
    /// Primary, Immutable and Mutable start as empty collections, so Count and enumeration work
    /// before anything is added; the SQL builders below read only Primary.
    /// </summary>
    private Collection<IColumnDefinition> _primary   = new Collection<IColumnDefinition>();
    private Collection<IColumnDefinition> _immutable = new Collection<IColumnDefinition>();
    private Collection<IColumnDefinition> _mutable   = new Collection<IColumnDefinition>();

    /// <summary>
    /// Copies every argument through its property. ReadHash and LinearId8 have no setter, so these
    /// optional arguments are the only way to give them values; they default to 0 and "IDENTITY".
    /// </summary>
    public SqlColumnDescriptor(string         schema, string schemaFormal, string origin, string formal, string title,
                       string?        dictionary,
        string ns, bool include, bool partial, Affiliate affiliate,
        IEnumerable<ITagPair>           elementTags,
        Collection<IColumnDefinition>   attributes,
        IEnumerable<IAssociationRecord> associates, int readHash = 0, string linearId8 = "IDENTITY")
    {
        Schema        = schema;
        SchemaFormal  = schemaFormal;
        Origin        = origin;
        Formal        = formal;
        Title         = title;
        Dictionary    = dictionary;
        Ns            = ns;
        Include       = include;
        Partial       = partial;
        Affiliate     = affiliate;
        ElementTags   = elementTags;
        Attributes    = attributes;
        Associates    = associates;
        ReadHash      = readHash;
        LinearId8     = linearId8;
    }

    public string Schema
    {
        get => _schema;
        set => _schema = value;
    }

    public string SchemaFormal
    {
        get => _schemaFormal;
        set => _schemaFormal = value;
    }

    public string Origin
    {
        get => _origin;
        set => _origin = value;
    }

    public string Formal
    {
        get => _formal;
        set => _formal = value;
    }

    public string Title
    {
        get => _title;
        set => _title = value;
    }

    public string? Dictionary
    {
        get => _dictionary;
        set => _dictionary = value;
    }

    public string Ns
    {
        get => _ns;
        set => _ns = value;
    }

    public bool Include
    {
        get => _include;
        set => _include = value;
    }

    public bool Partial
    {
        get => _partial;
        set => _partial = value;
    }

    public Affiliate Affiliate
    {
        get => _affiliate;
        set => _affiliate = value;
    }

    public IEnumerable<ITagPair> ElementTags
    {
        get => _elementTags;
        set => _elementTags = value;
    }

    public Collection<IColumnDefinition> Attributes
    {
        get => _attributes;
        set => _attributes = value;
    }

    public IEnumerable<IAssociationRecord> Associates
    {
        get => _associates;
        set => _associates = value;
    }

    public int ReadHash { get; }

    public string LinearId8 { get; }

    public Collection<IColumnDefinition> Primary
    {
        get => _primary;
        set => _primary = value;
    }

    public Collection<IColumnDefinition> Immutable
    {
        get => _immutable;
        set => _immutable = value;
    }

    public Collection<IColumnDefinition> Mutable
    {
        get => _mutable;
        set => _mutable = value;
    }

    public IModelEntity? Hierarchy
    {
        get => _hierarchy;
        set => _hierarchy = value;
    }

    public int OriginOrdinal
    {
        get => _originOrdinal;
        set => _originOrdinal = value;
    }

    /// <summary>
    /// The column goes into Primary, not Attributes, and a HardCopy is stored, so later changes to
    /// the argument do not reach Primary. The target index is always 0 or 1: comparing
    /// Primary.Count with one stored value yields 0 or 1, and matching that against a second stored
    /// value picks the final index.
    /// </summary>
    public void AddAttribute(IColumnDefinition columnDefinition)
    {
        Primary.Insert((Primary.Count < EmbeddedData.ReadInt32(11944) ? 1 : 0) == EmbeddedData.ReadInt32(11948) ? 1 : 0,
                       (IColumnDefinition)columnDefinition.HardCopy());
    }

    /// <summary>
    /// True once Primary holds at least one column; Attributes is not consulted.
    /// </summary>
    public bool HasContent()
    {
        return Primary.Count > 0;
    }

    /// <summary>
    /// Joins Schema and Formal with a dot and no quoting; GetQualifiedColumnName returns the same
    /// text.
    /// </summary>
    public string GetKey()
    {
        return $"{Schema}.{Formal}";
    }

    public string GetFormalKey()
    {
        // The dbo prefix is dropped using an ordinal, case-sensitive comparison. Schema sales with
        // SchemaFormal Orders gives sales.Orders, dbo gives just Orders, and DBO keeps its prefix.
        if (Schema != "dbo") return $"{Schema}.{SchemaFormal}";

        return SchemaFormal;
    }

    /// <summary>
    /// The starting stage and every stage it can change to are read from EmbeddedData, so the
    /// method only decides which stored value applies.
    /// </summary>
    public Stage GetPrimaryGroup()
    {
        var stage        = (Stage)EmbeddedData.ReadInt32(11956);
        var isOccursOnly = EmbeddedData.ReadInt32(11960) != 0;

        // Looks for the first column that is hidden or whose descriptor differs from the stored
        // value. Finding one replaces isOccursOnly with another stored flag and ends the scan;
        // visible columns with the matching descriptor are passed over.
        foreach (var item in Primary)
        {
            if (!item.IsHidden())
                if ((int)item.CreateDescriptor() == EmbeddedData.ReadInt32(11964))
                    continue;

            isOccursOnly = EmbeddedData.ReadInt32(11968) != 0;
            break;
        }

        // An excluded table, an empty Primary or a cleared flag all lead to the same stored stage.
        if (!Include || Primary.Count == 0 || !isOccursOnly)
        {
            stage = (Stage)EmbeddedData.ReadInt32(11972);
        }
        else
        {
            // Otherwise, the first hidden column with a non-zero descriptor switches to a further
            // stage; if there is none, the starting stage is kept.
            foreach (var item in Primary)
                if (item.IsHidden())
                    if ((int)item.CreateDescriptor() != 0)
                    {
                        stage = (Stage)EmbeddedData.ReadInt32(11976);

                        break;
                    }
        }

        return stage;
    }

    /// <summary>
    /// Has three outcomes: an empty Primary gives one stored stage, any column with a non-zero
    /// descriptor gives another, and otherwise the initial stage is returned.
    /// </summary>
    public Stage GetMutableGroup()
    {
        var stage = (Stage)EmbeddedData.ReadInt32(11980);

        if (Primary.Count == 0)
        {
            stage = (Stage)EmbeddedData.ReadInt32(11984);
        }
        else
        {
            foreach (var item in Primary)
                if ((int)item.CreateDescriptor() != 0)
                {
                    stage = (Stage)EmbeddedData.ReadInt32(11988);

                    break;
                }
        }

        return stage;
    }

    /// <summary>
    /// Builds a select over the key columns with each value converted to text, and numbers each
    /// emitted column through SelectOrdinal as a side effect.
    /// </summary>
    public string GetDisplayName()
    {
        if (!Include) return string.Empty;

        var text = "Select";

        // flag decides whether a comma precedes the next expression, index is the ordinal for the
        // next emitted column, and isLinearId8 records whether a LinearId8 column has already been
        // skipped.
        var flag        = EmbeddedData.ReadInt32(11992) != 0;
        var index       = EmbeddedData.ReadInt32(11996);
        var isLinearId8 = EmbeddedData.ReadInt32(12000) != 0;

        using (var enumerator = Primary.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                var current = enumerator.Current;

                // Only the first column whose Formal is exactly LinearId8 (an ordinal,
                // case-sensitive match) is skipped, and only while the stored start flag is false.
                // The comparison uses the literal, not the LinearId8 property.
                if (!isLinearId8)
                    if (string.CompareOrdinal(current.Formal, "LinearId8") == 0)
                    {
                        isLinearId8 = EmbeddedData.ReadInt32(12004) != 0;
                        continue;
                    }

                // Only columns for which both IsOrigin and IsHidden are true reach the select list
                // and receive an ordinal.
                if (!current.IsOrigin()) continue;

                if (!current.IsHidden()) continue;

                if ((int)current.Structure.Fusion == EmbeddedData.ReadInt32(12036) &&
                    GetNumericSql(current).Length == 0) continue;

                // The comma is appended to the text so far and every expression begins with a
                // space, so columns A and B give Select [A], [B] when flag is true after the first
                // column.
                if (flag) text = $"{text},";

                flag = EmbeddedData.ReadInt32(12008) != 0;

                // Chooses a conversion by Structure.Fusion. Two kinds are cast to VARCHAR(MAX). Two go
                // straight into CONVERT style 127, which SQL Server renders as ISO 8601 text. One
                // is cast to DATETIME2(7) and one to TIME(7) before that CONVERT. One kind is
                // handed to GetNumericSql, and all others are selected as they are.
                if ((int)current.Structure.Fusion == EmbeddedData.ReadInt32(12012) ||
                    (int)current.Structure.Fusion == EmbeddedData.ReadInt32(12016))
                    text = $"{text} CAST([{QuoteName(current.Formal)}] AS VARCHAR(MAX))";
                else if ((int)current.Structure.Fusion == EmbeddedData.ReadInt32(12020) ||
                         (int)current.Structure.Fusion == EmbeddedData.ReadInt32(12024))
                    text = $"{text} CONVERT(NVARCHAR(33), [{QuoteName(current.Formal)}], 127)";
                else if ((int)current.Structure.Fusion == EmbeddedData.ReadInt32(12028))
                    text = $"{text} CONVERT(NVARCHAR(33), CAST([{QuoteName(current.Formal)}] AS DATETIME2(7)), 127)";
                else if ((int)current.Structure.Fusion == EmbeddedData.ReadInt32(12032))
                    text = $"{text} CONVERT(NVARCHAR(33), CAST([{QuoteName(current.Formal)}] AS TIME(7)), 127)";
                else if ((int)current.Structure.Fusion == EmbeddedData.ReadInt32(12036))
                    text = $"{text}{GetNumericSql(current)}";
                else
                    text = $"{text} [{QuoteName(current.Formal)}]";

                // The column receives the current index, then index advances by a stored step.
                // With a start of 1 and a step of 1, emitted columns get 1, 2, 3 in Primary order,
                // and GetPath reuses these values.
                var column = current;
                var num    = index;

                index = num + EmbeddedData.ReadInt32(12072);

                column.SelectOrdinal = num;
            }
        }

        // string.Concat joins the array in index order and treats unfilled slots as empty, so the
        // stored indices decide where the select list, schema and table name fall.
        var parts = new string[EmbeddedData.ReadInt32(12076)];

        parts[EmbeddedData.ReadInt32(12080)] = text;
        parts[EmbeddedData.ReadInt32(12084)] = " From [";
        parts[EmbeddedData.ReadInt32(12088)] = QuoteName(Schema);
        parts[EmbeddedData.ReadInt32(12092)] = "].[";
        parts[EmbeddedData.ReadInt32(12096)] = QuoteName(Formal);
        parts[EmbeddedData.ReadInt32(12100)] = "]";

        return string.Concat(parts);
    }

    /// <summary>
    /// Builds a script that counts the table's rows and, for each qualifying key column, its
    /// distinct non-null values, then reports each count as a percentage of the rows.
    /// </summary>
    public string GetPath()
    {
        var empty = string.Empty;

        if (!Include) return empty;

        // @Stats gathers one row per measured column, with StatsKey numbering rows in insertion
        // order.
        var text = "Declare @Stats Table (StatsKey int IDENTITY(1, 1) PRIMARY KEY CLUSTERED, ColumnKey int, " +
                   "ColumnName nvarchar(100), Instances int, Steps int);";

        var header = new string[EmbeddedData.ReadInt32(12104)];

        header[EmbeddedData.ReadInt32(12108)] = text;
        // ISNULL makes @Instances 0 rather than NULL. The If guard then skips every insert for an
        // empty table, leaving @Stats empty, so the final select returns no rows and never divides
        // by zero.
        header[EmbeddedData.ReadInt32(12112)] = " Declare @Instances int = ISNULL((Select\tCOUNT(*) Instances From\t[";
        header[EmbeddedData.ReadInt32(12116)] = QuoteName(Schema);
        header[EmbeddedData.ReadInt32(12120)] = "].[";
        header[EmbeddedData.ReadInt32(12124)] = QuoteName(Formal);
        header[EmbeddedData.ReadInt32(12128)] = "]), 0); If @Instances > 0 Begin ";

        text = string.Concat(header);

        var isLinearId8 = EmbeddedData.ReadInt32(12132) != 0;

        using (var enumerator = Primary.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                var current = enumerator.Current;

                // Applies the same single LinearId8 skip as GetDisplayName.
                if (!isLinearId8)
                    if (string.CompareOrdinal(current.Formal, "LinearId8") == 0)
                    {
                        isLinearId8 = EmbeddedData.ReadInt32(12136) != 0;
                        continue;
                    }

                // Columns of this stored kind are left out of the statistics entirely.
                if ((int)current.Structure.Fusion == EmbeddedData.ReadInt32(12140)) continue;

                // Hidden columns that are not key columns get an insert. ColumnKey is the
                // SelectOrdinal last set by GetDisplayName, and ColumnName goes through QuoteText
                // because it sits inside a quoted literal.
                if (!current.IsKey())
                    if (current.IsHidden())
                    {
                        var parts = new string[EmbeddedData.ReadInt32(12144)];

                        // The text built so far is placed into the new part array, so each
                        // column's statement is joined to the earlier ones rather than replacing
                        // them.
                        parts[EmbeddedData.ReadInt32(12148)] = empty;
                        parts[EmbeddedData.ReadInt32(12152)] =
                            "Insert Into @Stats(ColumnKey, ColumnName, Instances, Steps) Select ";
                        parts[EmbeddedData.ReadInt32(12156)] = current.SelectOrdinal.ToString();
                        parts[EmbeddedData.ReadInt32(12160)] = ", '";
                        parts[EmbeddedData.ReadInt32(12164)] = QuoteText(current.Formal);
                        parts[EmbeddedData.ReadInt32(12168)] = "', @Instances, COUNT(DISTINCT [";
                        parts[EmbeddedData.ReadInt32(12172)] = QuoteName(current.Formal);
                        parts[EmbeddedData.ReadInt32(12176)] = "]) From [";
                        parts[EmbeddedData.ReadInt32(12180)] = QuoteName(Schema);
                        parts[EmbeddedData.ReadInt32(12184)] = "].[";
                        parts[EmbeddedData.ReadInt32(12188)] = QuoteName(Formal);
                        parts[EmbeddedData.ReadInt32(12192)] = "] Where [";
                        parts[EmbeddedData.ReadInt32(12196)] = QuoteName(Schema);
                        parts[EmbeddedData.ReadInt32(12200)] = "].[";
                        parts[EmbeddedData.ReadInt32(12204)] = QuoteName(Formal);
                        parts[EmbeddedData.ReadInt32(12208)] = "].[";
                        parts[EmbeddedData.ReadInt32(12212)] = QuoteName(current.Formal);
                        parts[EmbeddedData.ReadInt32(12216)] = "] IS NOT NULL; ";

                        empty = string.Concat(parts);
                    }
            }
        }

        // Uniqueness is Steps divided by @Instances times 100, as decimal(5, 2); 250 distinct
        // values in 1000 rows gives 25.00. Multiplying by 1.0 forces decimal rather than integer
        // division, and rows come back from least to most unique.
        return text + empty +
               "End; Select StatsKey, ColumnKey, ColumnName, Instances, Steps, " +
               "CONVERT(decimal(5, 2), (Steps / (@Instances * 1.0)) * 100) Uniqueness From @Stats Order By Uniqueness; ";
    }

    public string GetSignature()
    {
        if (!Include) return string.Empty;

        var parts = new string[EmbeddedData.ReadInt32(12220)];

        parts[EmbeddedData.ReadInt32(12224)] = "Select COUNT(*) Instances From [";
        parts[EmbeddedData.ReadInt32(12228)] = QuoteName(Schema);
        parts[EmbeddedData.ReadInt32(12232)] = "].[";
        parts[EmbeddedData.ReadInt32(12236)] = QuoteName(Formal);
        parts[EmbeddedData.ReadInt32(12240)] = "]; ";

        return string.Concat(parts);
    }

    public string GetQualifiedColumnName()
    {
        return $"{Schema}.{Formal}";
    }

    /// <summary>
    /// Picks the text conversion for one column from BaseData.Type. Codes up to a stored bound are
    /// offset by a stored base and switched on; larger codes are matched one by one. A code that
    /// matches nothing yields an empty string, so the column contributes no expression.
    /// </summary>
    private static string GetNumericSql(IColumnDefinition column)
    {
        var code = (int)column.BaseData.Type;

        if (code <= EmbeddedData.ReadInt32(12040))
        {
            switch (code - EmbeddedData.ReadInt32(12044))
            {
                case 0:
                    return GetDecimalSql(column);
                case 1:
                    return $" STR([{QuoteName(column.Formal)}])";
                case 2:
                case 3:
                    return string.Empty;
                case 4:
                    return $" CONVERT(MONEY, [{QuoteName(column.Formal)}], 0)";
            }

            // A lower-range code outside the five switch cases can still map to STR through one
            // more stored code.
            return code == EmbeddedData.ReadInt32(12048) ? $" STR([{QuoteName(column.Formal)}])" : string.Empty;
        }

        // Above the bound, one code becomes SMALLMONEY and another shares the decimal conversion.
        if (code == EmbeddedData.ReadInt32(12052)) return $" CONVERT(SMALLMONEY, [{QuoteName(column.Formal)}], 0)";

        return code == EmbeddedData.ReadInt32(12056) ? GetDecimalSql(column) : string.Empty;
    }

    /// <summary>
    /// Casts to DECIMAL using the column's NumericPrecision and NumericScale, then to VARCHAR
    /// of the precision plus a stored margin. With precision 10 and scale 2, the value 12.5 comes out as
    /// 12.50.
    /// </summary>
    private static string GetDecimalSql(IColumnDefinition column)
    {
        return $" CONVERT(VARCHAR({column.BaseData.NumericPrecision + EmbeddedData.ReadInt32(12068)}), " +
               $"CONVERT(DECIMAL({column.BaseData.NumericPrecision}, {column.BaseData.NumericScale}), [{QuoteName(column.Formal)}]))";
    }

    /// <summary>
    /// Doubles each closing bracket so the name can sit inside [ ]: a]b becomes a]]b; null stays
    /// null.
    /// </summary>
    private static string? QuoteName(string? value)
    {
        return value?.Replace("]", "]]");
    }

    /// <summary>
    /// Doubles single quotes for use inside a SQL string literal: it's becomes it''s; null stays
    /// null.
    /// </summary>
    private static string? QuoteText(string? value)
    {
        return value?.Replace("'", "''");
    }
}
