/*
 * The fields of an invoke request (the "InvokeApi" contract) that the realm client routes
 * by: the program code, the method code, the compression and the realm id.
 */
namespace BelteRia.Bind.Interfaces;

public partial interface IInvokeApi
{
    int Pcr { get; }

    int Pmr { get; }

    BelteRia.Reference.Compress Compress { get; }

    string RealmId { get; }
}
