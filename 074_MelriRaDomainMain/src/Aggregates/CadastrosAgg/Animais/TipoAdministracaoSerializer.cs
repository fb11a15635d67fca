/*
 * Reads a stored string as a TipoAdministracao whose description is that text, built through the
 * fluent factory. A stored document goes through the driver's default mapping. Writing emits each
 * public instance property that has a setter.
 */
using System.Reflection;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposAdministracao;
using MelriRa.Infrastructure.Crosscutting;
using MongoDB.Bson;
using MongoDB.Bson.IO;
using MongoDB.Bson.Serialization;
using MongoDB.Bson.Serialization.Serializers;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Animais
{
	// http://mongodb.github.io/mongo-csharp-driver/1.11/serialization/#custom-serialization

	public class TipoAdministracaoSerializer : SerializerBase<TipoAdministracao>
	{
		public override TipoAdministracao Deserialize(BsonDeserializationContext context, BsonDeserializationArgs args)
		{
			if (context.Reader.CurrentBsonType != BsonType.String)
				return
					BsonSerializer.Deserialize<TipoAdministracao>(new BsonDocumentSerializer().Deserialize(context, args));

			// For example, a stored value "oral" yields an object built with
			// SetarDescricao("oral"); nothing else is set on this path.
			var valor = context.Reader.ReadString();

			return
				FluentFactory<TipoAdministracaoFactory>
					.Init()
					.SetarDescricao(valor)
					.Criar();
		}

		public override void Serialize(BsonSerializationContext context, BsonSerializationArgs args,
			TipoAdministracao value)
		{
			context.Writer.WriteStartDocument();

			// Properties come from the nominal type rather than the runtime type of value, so
			// members declared only on a subclass are not written.
			var properties = args.NominalType.GetProperties(BindingFlags.Public | BindingFlags.Instance);

			for (var i = 0; i < properties.Length; i++)
			{
				var propertyInfo = properties[i];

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
