/*
 * The number of records on a page (PagingRequest holds it); GraphLoader serializes only a
 * flag when it is zero.
 */
namespace BelteRia.Bind.Interfaces;

public partial interface IPaging
{
    int Count { get; }
}
