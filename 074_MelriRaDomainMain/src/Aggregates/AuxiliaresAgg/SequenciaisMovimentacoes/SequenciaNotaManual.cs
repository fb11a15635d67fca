using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    /// <summary>
    /// Classe de sequência de movimentação de nota manual
    /// </summary>
    [BsonIgnoreExtraElements(Inherited = true)]
    [BsonDiscriminator(RootClass = false)]
    public class SequenciaNotaManual : SequenciaMovimentacao
    {
        #region Construtores

        /// <summary>
        /// <para>Construtor de SequenciaNotaManual que recebe os parâmetros necessários ser instanciada</para>
        /// </summary>
        /// <param name="contador">Contador da sequência de movimentação</param>
        /// <param name="empresaReferencia">Id da empresa</param>
        /// <param name="ativo">Atribui o contador a empresa</param>
        /// <param name="versao">Versão da empresa</param>
        /// <param name="id">Id da empresa</param>
        [BsonConstructor]
        public SequenciaNotaManual(long contador, ObjectId empresaReferencia, bool ativo = true, TimeSpan versao = default, ObjectId id = default) : base(contador, empresaReferencia, ativo, versao, id)
        {

        }

        /// <summary>
        ///     Construtor parameterless anotado com BsonConstructor necessária para o Bson desserializar as classes
        /// </summary>
        [BsonConstructor]
        public SequenciaNotaManual()
        {
        }

        #endregion

        #region ISequenciaMovimentacao<SequenciaNotaManual> Members

        /// <summary>
        ///     Recupera o tipo da sequência de movimentação de nota manual
        /// </summary>
        public override TipoSequenciaMovimentacao Tipo
        {
            // The manual note counter always reports NotaManual, and PorSequenciaNotaManual finds
            // it by its class.
            get { return TipoSequenciaMovimentacao.NotaManual; }
        }

        #endregion
    }
}
