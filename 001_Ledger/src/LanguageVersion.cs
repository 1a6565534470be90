/*
 * The language a code package is generated in, parsed from a code request's badge text; the
 * code names no member, so only numeric text parses.
 */
namespace Ledger;

public enum LanguageVersion : byte
{
}
