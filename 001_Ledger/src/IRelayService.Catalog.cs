/*
 * The catalog of one program, which ApiPipeline's contract step reads the contracts of
 * (SchemaCache holds it).
 */
namespace Ledger;

public partial interface IRelayService
{
    IProgramCatalog2 Resolve(BelteRia.Identity.ShortId programId);
}
