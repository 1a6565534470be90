/*
 * An access record of the ledger, as Association holds it: how it joins the condition before
 * it, the class and field it targets, the comparison, and the cursor holding its values.
 */
using BelteRia.Identity;
using BelteRia.Reference;

namespace Ledger;

public partial interface IAccessRecord
{
    Union Union { get; }

    ShortId ClassId { get; }

    string Field { get; }

    Equate Equate { get; }

    ICursor Method { get; }
}
