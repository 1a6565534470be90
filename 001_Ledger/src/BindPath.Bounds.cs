/*
 * The bounds of a bind path that the record index reads (BoundSpan holds them): lower and
 * upper bound, outer position and the inclusive flag.
 */
namespace Ledger;

public partial interface BindPath
{
    long Lower { get; }

    long Upper { get; }

    long Outer { get; }

    bool AsWas { get; }
}
