/*
 * Holds one query plan. The source node, the filters and the two flags are fixed at construction,
 * and a cursor batch list starts empty and grows only through callers of Cursors.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using BelteRia.Bind.Interfaces;

namespace Ledger;

internal sealed class QueryPlan2
{
    public QueryPlan2(IExtractorNode over, 
        IEnumerable<IWhere> products, bool circular, bool remote)
    {
        _over = over;
        
        _products = products;
        
        _circular = circular;

        _remote = remote;
    }

    public bool Circular => _circular;

    public bool Remote => _remote;
    
    public IExtractorNode Over => _over;

    public IList<IList<IOperationBatch>> Cursors => _cursors;

    public IEnumerable<IWhere> Products => _products;

    private readonly bool _circular;

    private readonly bool
        _remote;

    private readonly IExtractorNode
        _over;

    private readonly IEnumerable<IWhere>
        _products;

    /// <summary>
    /// Each plan gets its own empty list. Cursors returns this same instance, so batches added
    /// there are seen by every holder of the plan.
    /// </summary>
    private readonly IList<IList<IOperationBatch>>
        _cursors = new Collection<IList<IOperationBatch>>();
}
