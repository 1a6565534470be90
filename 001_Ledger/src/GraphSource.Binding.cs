/*
 * IProgramBinding.IsReadOnly for GraphSource. ApiRouter.GetSchema returns such a binding
 * before charging: a binding with no local reader only forwards the read to a registry (which
 * charges it there) or is a search probe, so it is not charged here.
 */
namespace Ledger;

public sealed partial class GraphSource
{
	public bool IsReadOnly => _graphReader is null;
}
