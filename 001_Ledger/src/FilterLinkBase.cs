/*
 * The base contract of a filter link, as InwardLink holds it: the node it leads to, a single
 * where condition or the access records to build conditions from, and its two flags.
 */
using System.Collections.ObjectModel;

namespace Ledger;

internal partial interface FilterLinkBase
{
    IExtractorNode Over { get; }

    BelteRia.Bind.Interfaces.IWhere Token { get; }

    Collection<IAccessRecord> Filters { get; }

    bool Circular { get; }

    bool ModelledAsWas { get; }
}
