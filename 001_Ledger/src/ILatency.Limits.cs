/*
 * The cost limit and limitation tier of a read's latency (LatencyRecord holds them); the
 * router charges a read from them.
 */
namespace Ledger;

public partial interface ILatency
{
    int Limit { get; set; }

    BelteRia.Reference.Limitation Limitation { get; set; }
}
