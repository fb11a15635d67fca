/*
 * Converts Dose values to and from BSON. Reading accepts either a bare string, taken as the dose
 * description, or a full document. Writing always emits a document built by reflection.
 */
using System;

using MongoDB.Bson;
using MongoDB.Bson.IO;
using MongoDB.Bson.Serialization;
using MongoDB.Bson.Serialization.Serializers;

using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Doses;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Infrastructure.Crosscutting;
using System.Reflection;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Animais
{
    public class DoseSerializer : SerializerBase<Dose>
    {
        public override Dose Deserialize(BsonDeserializationContext context, BsonDeserializationArgs args)
        {
            // Any non-string value is read as a whole BSON document and mapped to Dose by the
            // default serializer.
            if (context.Reader.CurrentBsonType != BsonType.String)
                return BsonSerializer.Deserialize<Dose>(new BsonDocumentSerializer().Deserialize(context, args));

            // A string yields a Dose with only its description set through the fluent factory.
            var descricao = context.Reader.ReadString();
            return FluentFactory<DoseFactory>
                   .Init()
                   .SetarDescricao(descricao)
                   .Criar();
        }
        public override void Serialize(BsonSerializationContext context, BsonSerializationArgs args, Dose value)
        {
            var properties = args.NominalType.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            context.Writer.WriteStartDocument();

            foreach (var prop in properties)
            {
                // Read-only properties are skipped, so values exposed only through getters are not
                // stored.
                if (prop.CanWrite)
                {
                    context.Writer.WriteName(prop.Name);
                    BsonSerializer.Serialize(context.Writer, prop.PropertyType, prop.GetValue(value, null));
                }
            }
            context.Writer.WriteEndDocument();

        }
    }
}
