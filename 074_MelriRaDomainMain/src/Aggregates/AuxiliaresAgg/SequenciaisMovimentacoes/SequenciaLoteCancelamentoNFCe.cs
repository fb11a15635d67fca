using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    /// <summary>
    ///     Classe de sequência de movimentação de lote cancelamento NFC-e.
    /// </summary>
    [BsonIgnoreExtraElements(Inherited = true)]
    [BsonDiscriminator(RootClass = false)]
    public class SequenciaLoteCancelamentoNFCe : SequenciaMovimentacao
    {
        #region Construtores

        /// <summary>
        ///     <para>Construtor de SequenciaLoteCancelamentoNFCe que recebe os parâmetros necessários ser instanciada.</para>
        /// </summary>
        /// <param name="contador"> Contador da sequência de movimentação de loteCancelamentoNFCe.</param>
        /// <param name="empresaReferencia">Id da empresa.</param>
        /// <param name="ativo"> Atribui o contador à empresa.</param>
        /// <param name="versao">Versão da empresa.</param>
        /// <param name="id">Id da empresa.</param>
        [BsonConstructor]
        public SequenciaLoteCancelamentoNFCe(long contador, ObjectId empresaReferencia, bool ativo = true, TimeSpan versao = default, ObjectId id = default) : base(contador, empresaReferencia, ativo, versao, id)
        {
        }

        /// <summary>
        ///     Construtor parameterless anotado com BsonConstructor necessária para o Bson desserializar as classes.
        /// </summary>
        [BsonConstructor]
        public SequenciaLoteCancelamentoNFCe()
        {
        }

        #endregion

        #region ISequenciaMovimentacao<SequenciaLoteCancelamentoNFCe> Members

        /// <summary>
        ///     Recupera o tipo da sequência de movimentação de lote cancelamento NFC-e.
        /// </summary>
        public override TipoSequenciaMovimentacao Tipo
        {
            // The value returned here identifies this class's counter as LoteCancelamentoNFCe.
            // Each subclass returns its own fixed member, so callers can tell the kind of a
            // SequenciaMovimentacao without testing its runtime type. It depends on no state, so
            // an instance built by the parameterless constructor during deserialization reports
            // the same type as one built with a counter.
            get { return TipoSequenciaMovimentacao.LoteCancelamentoNFCe; }
        }

        #endregion
    }
}
