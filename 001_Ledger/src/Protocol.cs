/*
 * The protocol of a model; read as text or as a byte. The code names no member.
 */
namespace Ledger;

public enum Protocol : byte
{
}
