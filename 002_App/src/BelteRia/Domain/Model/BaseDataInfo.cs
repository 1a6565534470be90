/*
 * The data type of an attribute: type name, storage code and size, and primitive name.
 */
using BelteRia.Interchange.Interfaces;

namespace BelteRia.Domain;

public sealed partial record BaseDataInfo(
    string Name,
    int NativeCode,
    int Length,
    int Precision,
    int Scale,
    string PrimitiveName,
    int Alias,
    string Fork) : IBaseData;
