namespace Ledger;

public partial interface ICursor
{
    BelteRia.Reference.Primitive Widest { get; }

    System.Collections.Generic.IEnumerable<object> GetItems(bool isDefaultAsIs);
}
