/*
 * A priority level; the code only casts values to it.
 */
namespace Ledger;

public enum PriorityLevel2
{
}
