/*
 * The mode that a trigger rule runs in.
 */
namespace Ledger;

public enum Mode
{
    Aes256Cbc = 0,
}
