/*
 * One deposit of a program revision: the program (denomination) it goes to, its transaction
 * key and its account key.
 */
namespace Ledger;

public partial class Deposit
{
    public long Denomination { get; set; }

    public long TransactionKey { get; set; }

    public byte[] AccountKey { get; set; }
}
