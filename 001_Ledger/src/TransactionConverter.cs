/*
 * Call proxy; the wire form (Transaction) of a transaction definition.
 */
namespace Ledger;

internal static partial class TransactionConverter
{
    internal static Transaction Convert(ITransactionDefinition definition) => definition as Transaction ?? new Transaction(definition.Acidity, definition.TimeLimit, definition.Revision, definition.Transitions, definition.IncidentId, definition.ReadHash, definition.LinearId8);
}
