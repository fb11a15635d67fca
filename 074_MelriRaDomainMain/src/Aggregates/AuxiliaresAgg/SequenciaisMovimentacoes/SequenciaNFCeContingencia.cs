using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    /// <summary>
    ///     Classe de sequência de movimentação NFC-e em contingência
    /// </summary>
    [BsonIgnoreExtraElements(Inherited = true)]
    [BsonDiscriminator(RootClass = false)]
    public class SequenciaNFCeContingencia : SequenciaNFCe
    {
        #region Construtores

        /// <summary>
        ///     <para>Construtor de SequenciaNFCContingencia que recebe os parâmetros necessários ser instanciada</para>
        /// </summary>
        /// <param name="contador">Contador da sequência de movimentação</param>
        /// <param name="serie">Série da sequência de movimentação</param>
        /// <param name="empresaReferencia">Id da empresa</param>
        /// <param name="ativo">Atribui o contador a empresa</param>
        /// <param name="versao">Versão da empresa</param>
        /// <param name="id">Id da empresa</param>
        [BsonConstructor]
        public SequenciaNFCeContingencia(long contador, string serie, ObjectId empresaReferencia, bool ativo = true, TimeSpan versao = default, ObjectId id = default) : base(contador, serie, empresaReferencia, ativo, versao, id)
        {
        }

        /// <summary>
        ///     Construtor parameterless anotado com BsonConstructor necessária para o Bson desserializar as classes
        /// </summary>
        [BsonConstructor]
        public SequenciaNFCeContingencia()
        {
        }


        #endregion

        #region Propriedades

        /// <summary>
        ///     Descrição da série atual
        /// </summary>
        public override string Descricao => "Série: " + Serie + " Número atual: " + Contador;

        #endregion
        
        #region ISequenciaMovimentacao<SequenciaNFCeContingencia> Members

        /// <summary>
        ///     Recupera o tipo da sequência de movimentação de NFC-e em contingência
        /// </summary>
        public override TipoSequenciaMovimentacao Tipo
        {
            // This returns NFCeContingencia rather than the base class's type, so contingency
            // counters stay apart from regular NFC-e counters. The match on "is SequenciaNFCe"
            // still holds through inheritance.
            get { return TipoSequenciaMovimentacao.NFCeContingencia; }
        }

        #endregion
    }
}
