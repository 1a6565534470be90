/*
 * Call proxy; gives the type handle that DelegateBinder checks before it takes the module.
 */
using System;

namespace Ledger;

internal static partial class TypeHandleSource
{
    internal static RuntimeTypeHandle GetHandle() => typeof(DelegateBinder).TypeHandle;
}
