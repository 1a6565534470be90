/*
 * A contract of the bind API.
 */
namespace BelteRia.Bind.Interfaces;

public partial interface IWriteApi
{
}
