/*
 * The members of a time limit that the transaction code reads (TimeLimitRule holds them).
 */
namespace BelteRia.Acid.Interfaces;

public partial interface ITimeLimit
{
    int Limit { get; }

    BelteRia.Reference.Limitation Limitation { get; }
}
