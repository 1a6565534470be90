/*
 * A request for a code package: the program (a ShortId as text) and transaction it is built
 * from, the language (a LanguageVersion as text), and the flag handed to the source writer.
 */
using BelteRia.Identity;

namespace Ledger;

public partial interface ICodeApi
{
    string ProgramId { get; }

    ShortId TransactionId { get; }

    string Language { get; }

    bool Forwarded { get; }
}
