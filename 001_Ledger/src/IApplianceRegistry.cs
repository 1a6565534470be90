/*
 * Declares a registry of T1 appliances. T1 must stay invariant because Add takes it while
 * GetSecond and GetAll return it.
 */
using System.Collections.Generic;

namespace Ledger
{
    public interface IApplianceRegistry<out TFirst, T1, out T2>
    {
        TFirst GetFirst();

        T1 GetSecond();

        IEnumerable<T1> GetAll();

        T2 GetThird();

        void Add(T1 appliance);
    }
}
