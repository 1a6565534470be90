/*
 * The operator code of a rule; each member's value is the number in its name.
 */
namespace Ledger;

public enum OperatorKind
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
    Code254 = 254
}
