/*
 * A subject name rendered three ways: from the unwrapped parts (Subject), from the parts as
 * written (Variant) and from their comparison forms (Compare).
 */
namespace Ledger;

public sealed partial class VarianceRecord : IVariance
{
    public VarianceRecord(string subject, string variant, string compare)
    {
        Subject = subject;
        Variant = variant;
        Compare = compare;
    }

    public string Subject { get; }

    public string Variant { get; }

    public string Compare { get; }
}
