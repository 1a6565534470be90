/*
 * How many values an attribute or association holds.
 */
namespace BelteRia.Reference;

public enum Cardinality
{
    ExactlyOne,
    ZeroOrOne,
    // Stored associates name it (TemporalCacheModel reads "Alias" as OneMany).
    OneMany
}
