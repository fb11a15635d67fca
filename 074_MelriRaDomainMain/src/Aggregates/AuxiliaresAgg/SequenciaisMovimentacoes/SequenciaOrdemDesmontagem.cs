using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    /// <summary>
    ///     Classe de sequência de ordem de desmontagem.
    /// </summary>
    [BsonIgnoreExtraElements(Inherited = true)]
    [BsonDiscriminator(RootClass = false)]
    public class SequenciaOrdemDesmontagem : SequenciaMovimentacao
    {
        #region Construtores

        /// <summary>
        ///     <para>Construtor de SequenciaOrdemDesmontagem que recebe os parâmetros necessários ser instanciada.</para>
        /// </summary>
        /// <param name="contador"> Contador da sequência de movimentação de ordem de desmontagem.</param>
        /// <param name="empresaReferencia">Id da empresa.</param>
        /// <param name="ativo"> Atribui o contador à empresa.</param>
        /// <param name="versao">Versão da empresa.</param>
        /// <param name="id">Id da empresa.</param>
        [BsonConstructor]
        public SequenciaOrdemDesmontagem(long contador, ObjectId empresaReferencia, bool ativo = true, TimeSpan versao = default, ObjectId id = default) : base(contador, empresaReferencia, ativo, versao, id)
        {
        }

        /// <summary>
        ///     Construtor parameterless anotado com BsonConstructor necessária para o Bson desserializar as classes.
        /// </summary>
        [BsonConstructor]
        public SequenciaOrdemDesmontagem()
        {
        }

        #endregion

        #region ISequenciaMovimentacao<SequenciaOrdemDesmontagem> Members

        /// <summary>
        ///     Recupera o tipo da sequência de movimentação de ordem de desmontagem.
        /// </summary>
        public override TipoSequenciaMovimentacao Tipo
        {
            // The disassembly order counter always reports OrdemDesmontagem. The value comes only
            // from the class and needs no stored field, so it holds after the document is read
            // back. This class adds no fields of its own, so this override is the only thing that
            // sets it apart from the other counters.
            get { return TipoSequenciaMovimentacao.OrdemDesmontagem; }
        }

        #endregion
    }
}
