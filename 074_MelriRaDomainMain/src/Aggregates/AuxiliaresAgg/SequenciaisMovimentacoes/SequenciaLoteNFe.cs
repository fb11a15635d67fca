using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    /// <summary>
    ///     Classe de sequência de movimentação de lote NF-e.
    /// </summary>
    [BsonIgnoreExtraElements(Inherited = true)]
    [BsonDiscriminator(RootClass = false)]
    public class SequenciaLoteNFe : SequenciaMovimentacao
    {
        #region Construtores

        /// <summary>
        ///     <para>Construtor de SequenciaLoteNFe que recebe os parâmetros necessários ser instanciada.</para>
        /// </summary>
        /// <param name="contador"> Contador da sequência de movimentação de loteNFe.</param>
        /// <param name="empresaReferencia">Id da empresa.</param>
        /// <param name="ativo"> Atribui o contador à empresa.</param>
        /// <param name="versao">Versão da empresa.</param>
        /// <param name="id">Id da empresa.</param>
        [BsonConstructor]
        public SequenciaLoteNFe(long contador, ObjectId empresaReferencia, bool ativo = true, TimeSpan versao = default, ObjectId id = default) : base(contador, empresaReferencia, ativo, versao, id)
        {
        }

        /// <summary>
        ///     Construtor parameterless anotado com BsonConstructor necessária para o Bson desserializar as classes.
        /// </summary>
        [BsonConstructor]
        public SequenciaLoteNFe()
        {
        }

        #endregion

        #region ISequenciaMovimentacao<SequenciaLoteNFe> Members

        /// <summary>
        ///     Recupera o tipo da sequência de movimentação de lote NF-e.
        /// </summary>
        public override TipoSequenciaMovimentacao Tipo
        {
            // The NF-e batch counter always reports LoteNFe. Like the other subclasses, it stores
            // no type field and derives the type only from the class. Code that selects a counter
            // by Tipo depends on this member staying distinct from the cancellation and correction
            // batch counters.
            get { return TipoSequenciaMovimentacao.LoteNFe; }
        }

        #endregion
    }
}
