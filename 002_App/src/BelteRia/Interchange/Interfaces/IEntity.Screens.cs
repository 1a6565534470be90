/*
 * What the WinForms screens show and settle on an entity.
 */
using BelteRia.Reference;

namespace BelteRia.Interchange.Interfaces;

public partial interface IEntity
{
    /// <summary>
    /// Ticked in the table list: composed when set.
    /// </summary>
    bool Include { get; set; }
    /// <summary>
    /// Schema and table name, e.g. dbo.Customer.
    /// </summary>
    string Formal { get; }
    /// <summary>
    /// The table name.
    /// </summary>
    string Origin { get; }
    string LinearId8 { get; }
    string Path { get; }
    Affiliate Affiliate { get; set; }
    IList<IAttribute> Attributes { get; }
    IEnumerable<IAssociate> Associates { get; }
}
