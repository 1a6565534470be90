/*
 * The program code a read request names (ReadQuery holds it), which the realm client routes
 * by.
 */
namespace BelteRia.Bind.Interfaces;

public partial interface IReadApi
{
    int Pcr { get; }
}
