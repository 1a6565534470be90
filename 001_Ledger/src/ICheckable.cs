/*
 * Declares an internal check whose Evaluate method yields a true or false result.
 */
namespace Ledger
{
    internal interface ICheckable
    {
        bool Evaluate();
    }
}
