namespace App.DatabankImport;

/// <summary>
/// Order mark carried by DataBankSource and its members; read by nothing.
/// </summary>
[AttributeUsage(AttributeTargets.All)]
public sealed class OrderAttribute : Attribute
{
    public OrderAttribute(byte order) => Order = order;

    public byte Order { get; }
}
