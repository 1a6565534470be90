/*
 * The collection form of an attribute, read from a definition's cardinality word.
 */
namespace BelteRia.Reference;

public enum Collective
{
    Absent,
    Enumerated,
    Array,
    Enumerable,
    Collection,
    List,
    NotSet,
    OneList,
    OneArray
}
