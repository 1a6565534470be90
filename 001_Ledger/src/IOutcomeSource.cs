/*
 * Declares a source that yields a value, a timestamp and a secondary T1 value.
 */
using System;

namespace Ledger
{
    public interface IOutcomeSource<out TValue, out T1, in T2, in T3, in T4, in T5>
    {
        TValue GetValue();

        DateTime GetTimestamp();

        T1 GetSecondary();
    };
}
