/*
 * A catalog entry: a root field provider and the program entries under it.
 */
namespace Ledger;

public partial interface IProgramCatalog
{
    IFieldProvider GetRoot();

    System.Collections.ObjectModel.Collection<IKeyValueEntry> ListPrograms();
}
