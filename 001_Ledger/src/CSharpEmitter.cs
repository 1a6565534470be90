/*
 * Writes the C# sources of a code package (CodeBundle.WriteSources): for a document node, a
 * class and an interface in its namespace, with one property per field descriptor, typed by the
 * descriptor's DataType. The class carries the node's hash as its static PcrHash, as the record
 * classes of this library do; a partial node gives partial types.
 */
using System.Collections.Generic;
using System.Text;

namespace Ledger;

public sealed partial class CSharpEmitter
{
    public string EmitClass(string namespaceName, int hash, string name, IEnumerable<IFieldDescriptor> attributes, bool partial, bool forwarded)
    {
        var text = new StringBuilder();
        Open(text, namespaceName);
        text.Append("    public ").Append(partial ? "partial " : "sealed ").Append("class ").Append(name).Append(" : I").Append(name).AppendLine();
        text.AppendLine("    {");
        text.Append("        public static int PcrHash => ").Append(hash).AppendLine(";");
        foreach (IFieldDescriptor attribute in attributes)
        {
            text.AppendLine();
            text.Append("        public ").Append(attribute.DataType).Append(' ').Append(attribute.Name).AppendLine(" { get; set; }");
        }
        return Close(text);
    }

    public string EmitInterface(string namespaceName, string name, IEnumerable<IFieldDescriptor> attributes, bool partial, bool forwarded)
    {
        var text = new StringBuilder();
        Open(text, namespaceName);
        text.Append("    public ").Append(partial ? "partial " : string.Empty).Append("interface I").Append(name).AppendLine();
        text.AppendLine("    {");
        foreach (IFieldDescriptor attribute in attributes)
        {
            text.Append("        ").Append(attribute.DataType).Append(' ').Append(attribute.Name).AppendLine(" { get; set; }");
        }
        return Close(text);
    }

    private static void Open(StringBuilder text, string namespaceName)
    {
        text.Append("namespace ").AppendLine(namespaceName);
        text.AppendLine("{");
    }

    private static string Close(StringBuilder text)
    {
        text.AppendLine("    }");
        text.AppendLine("}");
        return text.ToString();
    }
}
