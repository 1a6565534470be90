/*
 * Call proxy; views a cursor value as a record, or gives null.
 */
namespace Ledger;

internal static partial class Casts
{
    internal static IRecord? AsRecord(object value) => value as IRecord;

    internal static IRecord? TryCast(object value) => AsRecord(value);
}
