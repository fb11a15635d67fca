/*
 * EspeciePagamentoValePresente is a gift-voucher payment kind that carries the ids of its
 * vouchers. The ids are read and written through ObjectIdList, a custom BSON serializer. When
 * reading, it accepts either a single ObjectId or a sequence of them. When writing, it hands the
 * sequence to the default BSON serializer for its type.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm.Contracts;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Bson.Serialization.Serializers;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos
{
    public class EspeciePagamentoValePresente : Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos.EspeciePagamento
    {

        [BsonSerializer(typeof(ObjectIdList))]
        public virtual IEnumerable<ObjectId> ValePresenteId { get; protected set; }

    }

    public class ObjectIdList : SerializerBase<IEnumerable<ObjectId>>
    {
        public override IEnumerable<ObjectId> Deserialize(BsonDeserializationContext context, BsonDeserializationArgs args)
        {
            var list = new List<ObjectId>();
            
            // A lone ObjectId in the field is wrapped into a one-element list, so callers always
            // receive a sequence.
            if (context.Reader.CurrentBsonType == MongoDB.Bson.BsonType.ObjectId)
            {
                var id = context.Reader.ReadObjectId();
                list.Add(id);

                return list;
            }
            // Any other BSON shape, such as an array of ids, is read by the default serializer for
            // the sequence type.
            return BsonSerializer.Deserialize<IEnumerable<ObjectId>>(context.Reader);
        }
        public override void Serialize(
            BsonSerializationContext context,
                BsonSerializationArgs args,
                IEnumerable<ObjectId> value)
        {
            BsonSerializer.Serialize<IEnumerable<ObjectId>>(context.Writer, value);
        }
    }

}
