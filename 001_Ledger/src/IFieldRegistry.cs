/*
 * A registry of the enum types of one PCR value, found by field name; registries order by
 * their key.
 */
namespace Ledger;

public partial interface IFieldRegistry
{
    int Key { get; }

    void RegisterType(string fieldName, System.Type concrete);

    System.Type? Find(string fieldName);
}
