/*
 * Call proxy; casts a value to an import summary, or null.
 */
#nullable enable
namespace Ledger;

internal static partial class ProposalConverter
{
    internal static IImportSummary? Cast(object? value) => value as IImportSummary;
}
