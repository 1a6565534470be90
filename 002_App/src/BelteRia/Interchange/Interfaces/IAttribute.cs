/*
 * One attribute of an entity.
 */
namespace BelteRia.Interchange.Interfaces;

public partial interface IAttribute
{
    string Fork { get; }
    IBaseData BaseData { get; }
    /// <summary>
    /// Null for the key attribute; IsBasis marks a reference to another entity.
    /// </summary>
    IBasis? Basis { get; }
}
