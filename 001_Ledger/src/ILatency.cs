/*
 * The latency limit of a read.
 */
namespace Ledger;

public partial interface ILatency
{
}
