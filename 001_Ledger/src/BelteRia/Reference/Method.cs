/*
 * The method that a projection applies; the code names no member.
 */
namespace BelteRia.Reference;

public enum Method
{
}
