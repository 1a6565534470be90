/*
 * One rendering of a subject name: its subject form and its variant form.
 */
namespace Ledger;

public partial interface IVariance
{
    string Subject { get; }

    string Variant { get; }
}
