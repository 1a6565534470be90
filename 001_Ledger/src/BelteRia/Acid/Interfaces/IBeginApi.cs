/*
 * A contract of the transaction (ACID) API.
 */
namespace BelteRia.Acid.Interfaces;

public partial interface IBeginApi
{
}
