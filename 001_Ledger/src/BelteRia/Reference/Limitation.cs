/*
 * The kind of a time or latency limit; the members are those the code uses.
 */
namespace BelteRia.Reference;

public enum Limitation
{
    None = 0,
    Low = 1,
    Medium = 2,
    High = 3,
    Maximum = 4,
    ToTicks = 5,
}
