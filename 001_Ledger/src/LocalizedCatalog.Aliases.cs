/*
 * Builds, once per catalog, an alias table for a record, each of its entities, and each entity's
 * columns and associations, replacing any "IDENTITY" value with a freshly generated short id. It
 * also turns primitive type names into Primitive values, reading "Object" as "String".
 */
namespace Ledger
{
    using System;
    using System.Globalization;

    using Reference__Primitive = BelteRia.Reference.Primitive;

    public sealed partial class LocalizedCatalog : IElementRegistry
    {
        void ApplyOption(IAssociationRecord record, string option, bool enabled)
        {
        }

        void IndexNode(IRecordEnvelope envelope)
        {
            // Any existing entry means the table was already built, so later calls change nothing;
            // otherwise entries go in record first, then per entity its columns and then its
            // associations.
            if (Aliases.Count != 0)
            {
                return;
            }

            Aliases.Add(RecordEnvelopeNs.Get(envelope), ResolveIdentity(RecordEnvelopeOrigin.Get(envelope)));
            foreach (var entity in RecordEnvelopeEntities.Get(envelope))
            {
                Aliases.Add(ModelEntityNs.Get(entity), ResolveIdentity(EntityHolder.Get(entity)));

                foreach (var column in ModelEntityAttributes.Get(entity))
                {
                    Aliases.Add(ColumnDefinitionNs.Get(column), ResolveIdentity(ColumnDefinitionOrigin.Get(column)));
                }

                foreach (var association in ModelEntityAssociates.Get(entity))
                {
                    Aliases.Add(AssociationRecordInversionId.Get(association), ResolveIdentity(AssociationRecordLinearId8.Get(association)));
                }
            }
        }

        static string ResolveIdentity(string name)
        {
            // Only the exact text "IDENTITY" is replaced, and each call makes a new id, so two
            // placeholders get different aliases; any other name, such as "Amount", is returned
            // unchanged.
            switch (name)
            {
                case "IDENTITY":
                    var id8 = BelteRia.Identity.ShortId.CreateRandom();
                    return id8.ToString(CultureInfo.InvariantCulture);
                default:
                    return name;
            }
        }
        
        static Reference__Primitive ParsePrimitive(string primitiveName)
        {
            // Whether case is ignored depends on a stored flag; IsDefined also rejects numeric
            // text such as "999" that TryParse accepts but that matches no member.
            if (!Enum.TryParse(StringEquality.AreEqual(primitiveName, "Object") ? "String" : primitiveName, EmbeddedData.ReadInt32(11332) != 0, out Reference__Primitive reference__Primitive) ||
                !Enum.IsDefined(typeof(Reference__Primitive), reference__Primitive))
            {
                throw new IncidentException(ErrorCatalog.GetMessage("QK948LNC"), Array.Empty<string>());
            }

            return reference__Primitive;
        }
    }
}
