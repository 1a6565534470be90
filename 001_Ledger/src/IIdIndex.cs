/*
 * The id index that ApiRouter keeps (an ApplianceIsolator): finds an appliance allocation by
 * id, and the linked key of a program key.
 */
using BelteRia.Identity;

namespace Ledger;

public partial interface IIdIndex
{
    bool Find(ShortId applianceId, out IApplianceAllocation? isolation);

    long Find(long programKey);
}
