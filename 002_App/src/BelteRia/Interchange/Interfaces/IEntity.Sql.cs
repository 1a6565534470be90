using System.Collections.ObjectModel;

namespace BelteRia.Interchange.Interfaces;

/// <summary>
/// The schema of an entity's table and its keys as the SQL Server import classifies them.
/// </summary>
public partial interface IEntity
{
    string Schema { get; }
    Collection<IAttribute> PrimaryKeys { get; }
    Collection<IAttribute> AlternateKeys { get; }
    Collection<IAttribute> ForeignKeys { get; }
}
