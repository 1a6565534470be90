/*
 * The apparatus kinds; the code only casts 64-bit values to it.
 */
namespace Ledger;

public enum Apparatus : long
{
}
