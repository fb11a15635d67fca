using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using MongoDB.Bson.Serialization.Serializers;

namespace MelriRa.Infrastructure.Data.Core.Mappings
{
    /// <summary>
    /// A text property whose stored value may be a string or a 32-bit integer (an older form of the
    /// document): both read back as text, and the property is written as a string.
    /// </summary>
    public class StringOrInt32Serializer : SerializerBase<string>
    {
        public override string Deserialize(BsonDeserializationContext context, BsonDeserializationArgs args)
        {
            var reader = context.Reader;

            switch (reader.GetCurrentBsonType())
            {
                case BsonType.Int32:
                    return reader.ReadInt32().ToString();
                case BsonType.Null:
                    reader.ReadNull();
                    return null;
                default:
                    return reader.ReadString();
            }
        }

        public override void Serialize(BsonSerializationContext context, BsonSerializationArgs args, string value)
        {
            if (value == null)
                context.Writer.WriteNull();
            else
                context.Writer.WriteString(value);
        }
    }
}
