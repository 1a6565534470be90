/*
 * Byte-backed orphan states; numerically, Both equals Inbound plus Outbound.
 */
namespace Ledger;

public enum OrphanKind : byte
{
	None = 0,

	Inbound = 1,

	Outbound = 2,

	Both = 3,

	Pending = 4,

	Resolved = 5,

	Discarded = 6
}
