/*
 * An outward field descriptor, as OutwardLink holds it: the node it leads to, the access
 * records its conditions come from, whether it is a collection, and its as-was flag.
 */
using System.Collections.Generic;

namespace Ledger;

internal partial interface IFieldDescriptor3
{
    IExtractorNode Over { get; }

    IEnumerable<IAccessRecord> Filters { get; }

    bool Collection { get; }

    bool ModelledAsWas { get; }
}
