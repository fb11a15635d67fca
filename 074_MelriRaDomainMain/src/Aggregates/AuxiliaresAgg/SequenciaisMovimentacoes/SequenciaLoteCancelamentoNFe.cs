using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    /// <summary>
    ///     Classe de sequência de movimentação de lote cancelamento NF-e.
    /// </summary>
    [BsonIgnoreExtraElements(Inherited = true)]
    [BsonDiscriminator(RootClass = false)]
    public class SequenciaLoteCancelamentoNFe : SequenciaMovimentacao
    {
        #region Construtores

        /// <summary>
        ///     <para>Construtor de SequenciaLoteCancelamentoNFe que recebe os parâmetros necessários ser instanciada.</para>
        /// </summary>
        /// <param name="contador"> Contador da sequência de movimentação de loteCancelamentoNFe.</param>
        /// <param name="empresaReferencia">Id da empresa.</param>
        /// <param name="ativo"> Atribui o contador à empresa.</param>
        /// <param name="versao">Versão da empresa.</param>
        /// <param name="id">Id da empresa.</param>
        [BsonConstructor]
        public SequenciaLoteCancelamentoNFe(long contador, ObjectId empresaReferencia, bool ativo = true, TimeSpan versao = default, ObjectId id = default) : base(contador, empresaReferencia, ativo, versao, id)
        {
        }

        /// <summary>
        ///     Construtor parameterless anotado com BsonConstructor necessária para o Bson desserializar as classes.
        /// </summary>
        [BsonConstructor]
        public SequenciaLoteCancelamentoNFe()
        {
        }

        #endregion

        #region ISequenciaMovimentacao<SequenciaLoteCancelamentoNFe> Members

        /// <summary>
        ///     Recupera o tipo da sequência de movimentação de lote cancelamento NF-e.
        /// </summary>
        public override TipoSequenciaMovimentacao Tipo
        {
            // This override returns a fixed LoteCancelamentoNFe, which keeps this batch counter
            // apart from the NFC-e cancellation batch counter even though both classes have the
            // same shape. If two subclasses returned the same member, code that picks a counter by
            // Tipo could not tell them apart. The value needs no stored field, so it holds after
            // deserialization.
            get { return TipoSequenciaMovimentacao.LoteCancelamentoNFe; }
        }

        #endregion
    }
}
