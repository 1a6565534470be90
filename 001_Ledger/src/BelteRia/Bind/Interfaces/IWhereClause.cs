/*
 * A where clause of the bind API, the conditions it holds; WhereClause<T> builds one.
 */
using System.Collections.Generic;

namespace BelteRia.Bind.Interfaces;

public partial interface IWhereClause
{
    IEnumerable<IWhere> Clause { get; }
}
