using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    /// <summary>
    ///     Classe de sequência de movimentação de lote carta de correção eletrônica.
    /// </summary>
    [BsonIgnoreExtraElements(Inherited = true)]
    [BsonDiscriminator(RootClass = false)]
    public class SequenciaLoteCCe : SequenciaMovimentacao
    {
        #region Construtores

        /// <summary>
        ///     <para>Construtor de SequenciaLoteCCe que recebe os parâmetros necessários ser instanciada.</para>
        /// </summary>
        /// <param name="contador"> Contador da sequência de movimentação de lote carta de correção eletrônica.</param>
        /// <param name="empresaReferencia">Id da empresa.</param>
        /// <param name="ativo"> Atribui o contador à empresa.</param>
        /// <param name="versao">Versão da empresa.</param>
        /// <param name="id">Id da empresa.</param>
        [BsonConstructor]
        public SequenciaLoteCCe(long contador, ObjectId empresaReferencia, bool ativo = true, TimeSpan versao = default, ObjectId id = default) : base(contador, empresaReferencia, ativo, versao, id)
        {
        }

        /// <summary>
        ///     Construtor parameterless anotado com BsonConstructor necessária para o Bson desserializar as classes.
        /// </summary>
        [BsonConstructor]
        public SequenciaLoteCCe()
        {
        }

        #endregion

        #region ISequenciaMovimentacao<SequenciaLoteCCe> Members

        /// <summary>
        ///     Recupera o tipo da sequência de movimentação de lote carta de correção eletrônica.
        /// </summary>
        public override TipoSequenciaMovimentacao Tipo
        {
            // The correction letter batch counter always reports LoteCCe. The property reads no
            // field, so it gives the same answer whether the object came from the full constructor
            // or from the parameterless one used when the document is read back. Changing the
            // member here changes how every stored counter of this class is classified.
            get { return TipoSequenciaMovimentacao.LoteCCe; }
        }

        #endregion
    }
}
