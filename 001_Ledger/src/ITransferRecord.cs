/*
 * Describes a transfer by id, tenant, effective time and statement, with origins, legend and
 * instances typed by the implementer.
 */
namespace Ledger;

using System;

public interface ITransferRecord<TOrigins, TLegend, TInstances>
{
	string TransferId { get; set; }

	string TenantId { get; set; }

	DateTime Effective { get; set; }

	string Statement { get; set; }

	TOrigins Origins { get; set; }

	TLegend Legend { get; set; }

	TInstances Instances { get; set; }
}
