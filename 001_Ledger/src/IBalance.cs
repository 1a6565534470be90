/*
 * A balance record, an entry of a partition tree ordered and placed by its key.
 */
namespace Ledger;

public partial interface IBalance
{
    long Key { get; }
}
