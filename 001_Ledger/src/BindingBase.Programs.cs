/*
 * The program registry view of a binding: the contract description of one program code
 * (EventLog, the binding the code creates, finds it), and the codec's binding as its registry.
 */
namespace Ledger;

public abstract partial class BindingBase
{
    public IProgramDescriptor? GetProgram(int pcr) => ((EventLog)this).Find(pcr);
}

internal static class ProgramRegistryExtensions
{
    extension(IBinaryCodec codec)
    {
        /// <summary>
        /// The contract descriptions the codec (a ReferenceStore) serializes with.
        /// </summary>
        internal BindingBase Registry => ((ReferenceStore)codec).Contracts;
    }

    /// <summary>
    /// The description of one field of a program, by name; null when the program has none.
    /// </summary>
    internal static IFieldDescriptor4? GetField(this IProgramDescriptor program, string name)
    {
        foreach (var field in program.Signatures)
        {
            if (string.Equals(field.Name, name, System.StringComparison.Ordinal))
            {
                return field;
            }
        }
        return null;
    }
}
