/*
 * The kind of a program page; the code only casts byte values to it.
 */
namespace Ledger;

public enum ComponentKind : byte
{
}
