/*
 * A cursor over entities (a program); its id, as SchemaCache, SearchIndex and TypeDescriptor
 * read it.
 */
namespace Ledger;

public partial interface IEntityCursor
{
    global::BelteRia.Identity.ShortId GetId();
}
