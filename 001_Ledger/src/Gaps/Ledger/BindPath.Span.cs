/*
 * Gap: the positions of a bound path that RecordIndex2 reads (BoundSpan holds them).
 */
namespace Ledger;

public partial interface BindPath
{
    long Lower { get; }

    long Upper { get; }

    long Outer { get; }

    bool AsWas { get; }
}
