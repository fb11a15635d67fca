using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    /// <summary>
    ///     Classe de sequência de movimentação registro de venda.
    /// </summary>
    [BsonIgnoreExtraElements(Inherited = true)]
    [BsonDiscriminator(RootClass = false)]
    public class SequenciaRegistroVenda : SequenciaMovimentacao
    {
        #region Construtores

        /// <summary>
        ///     <para>Construtor de SequenciaRegistroVenda que recebe os parâmetros necessários ser instanciada.</para>
        /// </summary>
        /// <param name="contador"> Contador da sequência de movimentação de registro de venda.</param>
        /// <param name="empresaReferencia">Id da empresa.</param>
        /// <param name="ativo"> Atribui o contador à empresa.</param>
        /// <param name="versao">Versão da empresa.</param>
        /// <param name="id">Id da empresa.</param>
        [BsonConstructor]
        public SequenciaRegistroVenda(long contador, ObjectId empresaReferencia, bool ativo = true, TimeSpan versao = default, ObjectId id = default) : base(contador, empresaReferencia, ativo, versao, id)
        {
        }

        /// <summary>
        ///     Construtor parameterless anotado com BsonConstructor necessária para o Bson desserializar as classes.
        /// </summary>
        [BsonConstructor]
        public SequenciaRegistroVenda()
        {
        }

        #endregion

        #region ISequenciaMovimentacao<SequenciaRegistroVenda> Members

        /// <summary>
        ///     Recupera o tipo da sequência de movimentação de registro de venda.
        /// </summary>
        public override TipoSequenciaMovimentacao Tipo
        {
            // The sales record counter always reports RegistroVenda. The property reads no field,
            // so the value holds whether the instance came from the full constructor or from
            // deserialization. Changing the member here changes how every stored counter of this
            // class is classified.
            get { return TipoSequenciaMovimentacao.RegistroVenda; }
        }

        #endregion
    }
}
