/*
 * Gap: a column definition of a model entity. ColumnMetadata implements it; SqlColumnDescriptor
 * reads its names, role checks, base data and structure, stamps SelectOrdinal and stores HardCopy.
 */
using BelteRia.Reference;

namespace Ledger;

public partial interface IColumnDefinition
{
    string Origin { get; }

    string Formal { get; }

    IColumnInfo BaseData { get; }

    IColumnSpec Structure { get; }

    int SelectOrdinal { get; set; }

    Stage CreateDescriptor();

    bool IsKey();

    bool IsOrigin();

    bool IsHidden();

    object HardCopy();
}
