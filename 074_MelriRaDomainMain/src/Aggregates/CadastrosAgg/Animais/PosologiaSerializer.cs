/*
 * Converts Posologia to and from BSON. On reading, a bare string becomes the description and a
 * full document is mapped normally. On writing, it always produces a document of the type's
 * settable public properties.
 */
using System.Reflection;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Posologias;
using MongoDB.Bson;
using MongoDB.Bson.IO;
using MongoDB.Bson.Serialization;
using MongoDB.Bson.Serialization.Serializers;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Animais
{
	// http://mongodb.github.io/mongo-csharp-driver/1.11/serialization/#custom-serialization

	public class PosologiaSerializer : SerializerBase<Posologia>
	{
		public override Posologia Deserialize(BsonDeserializationContext context, BsonDeserializationArgs args)
		{
			// A non-string value is read whole as a BsonDocument and then mapped to Posologia by
			// the driver's registered serialization for that type.
			if (context.Reader.CurrentBsonType != BsonType.String)
				return
					BsonSerializer.Deserialize<Posologia>(new BsonDocumentSerializer().Deserialize(context, args));

			var valor = context.Reader.ReadString();

			return
				Posologia
					.Criar()
					.ComDescricao(valor)
					.Build();
		}

		public override void Serialize(BsonSerializationContext context, BsonSerializationArgs args,
			Posologia value)
		{
			context.Writer.WriteStartDocument();

			var properties = args.NominalType.GetProperties(BindingFlags.Public | BindingFlags.Instance);

			for (var i = 0; i < properties.Length; i++)
			{
				var propertyInfo = properties[i];

				// Read-only properties are skipped, so only values that have a setter reach the
				// stored document.
				if (!propertyInfo.CanWrite)
					continue;

				context.Writer.WriteName(propertyInfo.Name);

				BsonSerializer.Serialize(context.Writer, propertyInfo.PropertyType,
					propertyInfo.GetValue(value, null));
			}

			context.Writer.WriteEndDocument();
		}
	}
}
