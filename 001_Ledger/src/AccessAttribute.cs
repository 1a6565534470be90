/*
 * Marks the access kind of a type.
 */
namespace Ledger;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface)]
public sealed class AccessAttribute : Attribute
{
    public AccessAttribute(byte kind) => Kind = kind;

    public byte Kind { get; }
}
