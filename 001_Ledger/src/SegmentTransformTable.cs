/*
 * Call proxy; creates LookupTables' table of ISegmentTransform readers, one slot per format code.
 */
namespace Ledger;

internal static partial class SegmentTransformTable
{
    internal static ISegmentTransform[] Create(int size) => new ISegmentTransform[size];
}
