/*
 * A keyed record, the request and the answer of a pull.
 */
namespace Ledger;

public partial interface IKeyedRecord
{
}
