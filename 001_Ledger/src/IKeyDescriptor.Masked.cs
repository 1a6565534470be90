/*
 * The members of a symbol descriptor that RevisionWriter reads (AttributeKey holds them).
 */
namespace Ledger;

public partial interface IKeyDescriptor
{
    string Masked { get; }

    bool IsAttributeKey { get; }

    bool IsProgramId { get; }
}
