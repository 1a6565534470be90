/*
 * Marks the access level of a type.
 */
namespace Ledger;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface)]
public sealed class AccessLevelAttribute : Attribute
{
    public AccessLevelAttribute(byte level) => Level = level;

    public byte Level { get; }
}
