/*
 * ReferenceRecord asks whether it joins one host to many donors: its cardinality is OneMany
 * and both ends are named.
 */
using BelteRia.Reference;

namespace Ledger;

internal static partial class CardinalityModes
{
    internal static bool OneToMany(this Cardinality cardinality, string host, string donor) =>
        cardinality == Cardinality.OneMany && host.HasValue() && donor.HasValue();
}
