/*
 * Empty tag and range lists of a model read from SQL Server.
 */
using BelteRia.Interchange.Interfaces;

namespace BelteRia.Domain;

public sealed record RangeInfo : IRange;

public sealed record ProgramTagInfo : IProgramTag;

public sealed record ModelTagInfo : IModelTag;

public sealed record AttributeTagInfo : IAttributeTag;
