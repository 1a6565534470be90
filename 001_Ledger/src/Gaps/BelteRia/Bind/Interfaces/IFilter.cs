/*
 * Gap: a filter of the bind API.
 */
namespace BelteRia.Bind.Interfaces;

public partial interface IFilter
{
}
