/*
 * How an attribute's text is read: a plain value or free sentence text.
 */
namespace BelteRia.Reference;

public enum Interpret
{
    Attribute,
    Sentence
}
