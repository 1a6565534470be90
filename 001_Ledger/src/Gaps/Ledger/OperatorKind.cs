/*
 * Gap: the comparison (Code241..Code248) and arithmetic (Code250..Code254) operators that rules
 * and evaluators switch on; each member is backed by the number in its name.
 */
namespace Ledger;

public enum OperatorKind : byte
{
    Code241 = 241,
    Code242 = 242,
    Code243 = 243,
    Code244 = 244,
    Code245 = 245,
    Code246 = 246,
    Code247 = 247,
    Code248 = 248,
    Code250 = 250,
    Code251 = 251,
    Code252 = 252,
    Code253 = 253,
    Code254 = 254,
}
