/*
 * Gap: a column definition of a model entity.
 */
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
}
