/*
 * The type registry of a codec (ReferenceStore.Instances), where the router registers the
 * assemblies of the contracts it decodes.
 */
namespace Ledger;

public partial interface IBinaryCodec
{
    ITypeRegistry Instances { get; }
}
