/*
 * The method descriptors of one program, as MethodSet holds them.
 */
using System.Collections.Generic;

namespace Ledger;

public partial interface IMethodApi
{
    int Pmr { get; set; }

    string ProgramId { get; set; }

    IEnumerable<IMethodDescriptor> Methods { get; set; }

    int ReadHash { get; }

    string LinearId8 { get; }
}
