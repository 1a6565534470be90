/*
 * A column definition of a model entity. ColumnMetadata implements it; SqlColumnDescriptor
 * reads its names, role checks, base data and structure, stamps SelectOrdinal and stores HardCopy.
 */
using BelteRia.Reference;

namespace Ledger;

public partial interface IColumnDefinition
{
    string Origin { get; }

    int Key { get; set; }

    string Formal { get; }

    string Ns { get; }

    BelteRia.Reference.Collective Collective { get; }

    System.Collections.Generic.IEnumerable<ITaggedValue> AttributeTags { get; }

    IColumnInfo BaseData { get; }

    IColumnSpec Structure { get; }

    bool IsOrigin();

    int SelectOrdinal { get; set; }

    Stage CreateDescriptor();

    bool IsKey();

    bool IsHidden();

    object HardCopy();

}
