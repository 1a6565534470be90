/*
 * The profile stage of a subject; the code only casts bytes to it.
 */
namespace Ledger;

public enum Stage2 : byte
{
}
