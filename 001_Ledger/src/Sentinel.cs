/*
 * Declares an empty sealed type with no members or state.
 */
namespace
    Ledger;

public sealed class Sentinel
{
} //Sentinel
