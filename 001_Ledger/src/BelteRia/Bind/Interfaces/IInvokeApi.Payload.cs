/*
 * The encoded payload of an invoke request and whether it was forwarded by another node;
 * ApiRouter.RouteRequest decodes the payload and hands the flag on to the writer host.
 */
namespace BelteRia.Bind.Interfaces;

public partial interface IInvokeApi
{
    byte[] Binary { get; }

    bool Forwarded { get; }
}
