/*
 * The data type of an attribute: its name and storage size.
 */
namespace BelteRia.Interchange.Interfaces;

public partial interface IBaseData
{
    string Name { get; }
}
