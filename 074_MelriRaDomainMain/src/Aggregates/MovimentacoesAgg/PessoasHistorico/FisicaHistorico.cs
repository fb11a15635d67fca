/*
 * Holds a history record of a person identified by CPF, extending the shared history base with
 * Vendedor, Tecnico, Rg and RegistroMunicipal. RGSerializer reads Rg from MongoDB either as a bare
 * string, rebuilt through the RG factory, or as an embedded document. It always writes Rg back as
 * a document of its settable public properties.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.Model.GeneroSexos;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresIeDestinatario;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Bson.Serialization.Serializers;
using MelriRa.Infrastructure.Crosscutting.Model.NivelEscolaridades;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico
{
    public class FisicaHistorico : PessoaHistoricoBase
    {
        #region Propriedades Mapeadas Pelo Mongodb

        public virtual VendedorHistorico Vendedor { get; protected set; }
        public virtual TecnicoHistorico Tecnico { get; protected set; }


        [BsonSerializer(typeof(RGSerializer))]
        public virtual RG Rg { get; protected set; }

        public virtual string RegistroMunicipal { get; protected set; }

        #endregion

        public override string DocumentoFormatado
        {
            // Cpf is cleaned by the helper and parsed as an unsigned integer, so the cleaned text
            // must hold only digits or ToUInt64 throws. A null Cpf parses as 0 and shows as
            // 000.000.000-00. The zero-padded pattern restores leading zeros, so 1234567890
            // becomes 012.345.678-90.
            get { return "CPF: " + System.Convert.ToUInt64(Cpf == null ? null : HelperString.RemoveCaracteresAlfanumerico(Cpf)).ToString("000\\.000\\.000\\-00"); }
        }

        public FisicaHistorico()
        { }
    }

    public class RGSerializer : SerializerBase<RG>
    {
        public override RG Deserialize(BsonDeserializationContext context, BsonDeserializationArgs args)
        {
            // A non-string value is read as a whole BSON document and mapped to RG by the default
            // class map. A bare string is taken as the RG number alone and built through the
            // fluent factory.
            if (context.Reader.CurrentBsonType != BsonType.String) return BsonSerializer.Deserialize<RG>(new BsonDocumentSerializer().Deserialize(context, args));
            string numero = context.Reader.ReadString();
            return FluentFactory<RGFactory>.Init().SetarNumero(numero).Criar();
        }

        public override void Serialize(BsonSerializationContext context, BsonSerializationArgs args, RG value)
        {
            // Get-only public properties fail the CanWrite check below, so computed values never
            // reach the stored document.
            var propertyInfos = args.NominalType.GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
            context.Writer.WriteStartDocument();

            foreach (var property in propertyInfos)
            {
                if (!property.CanWrite)
                    continue;

                context.Writer.WriteName(property.Name);

                // Each value goes through the serializer registered for the declared property
                // type.
                BsonSerializer.Serialize(context.Writer, property.PropertyType, property.GetValue(value, null));
            }

            context.Writer.WriteEndDocument();
        }

        public RGSerializer()
        { }
    }
}
