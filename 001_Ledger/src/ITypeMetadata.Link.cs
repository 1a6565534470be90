/*
 * The members TypeDescriptor reads from each link; MemberDescriptor holds them.
 */
#nullable enable
namespace Ledger;

public partial interface ITypeMetadata
{
    string Formal { get; }

    global::BelteRia.Reference.Collective Collective { get; }

    global::System.Collections.ObjectModel.Collection<IReferenceInfo>? Associates { get; set; }
}
