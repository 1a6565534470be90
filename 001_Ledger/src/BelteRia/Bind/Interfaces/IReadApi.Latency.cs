/*
 * The extent and latency of a read (ReadQuery holds them); the router charges from the
 * latency and sizes the product resolver from the extent.
 */
namespace BelteRia.Bind.Interfaces;

public partial interface IReadApi
{
    int Extent { get; set; }

    Ledger.ILatency Latency { get; set; }
}
