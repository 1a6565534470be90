/*
 * A field descriptor (FieldDescriptor). MethodDescriptor and ContractDescriptor find a
 * signature by its Name; the serializers read a field's target contract code (Pcr), kind,
 * primitive and required flag.
 */
using BelteRia.Reference;

namespace Ledger;

public partial interface IFieldDescriptor4
{
    string Name { get; }

    int Pcr { get; }

    Primitive Primitive { get; }

    Collective Collective { get; }

    bool Required { get; }
}
