using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    /// <summary>
    ///     Classe de sequência de movimentação de lote manifestação do destinatário
    /// </summary>
    [BsonIgnoreExtraElements(Inherited = true)]
    [BsonDiscriminator(RootClass = false)]
    public class SequenciaLoteManifestacaoDestinatario : SequenciaMovimentacao
    {
        #region Construtores

        /// <summary>
        ///     <para>Construtor de SequenciaLoteManifestacaoDestinatario que recebe os parâmetros necessários ser instanciada.</para>
        /// </summary>
        /// <param name="contador"> Contador da sequência de movimentação de loteManifestaçãoDestinatário.</param>
        /// <param name="empresaReferencia">Id da empresa.</param>
        /// <param name="ativo"> Atribui o contador à empresa.</param>
        /// <param name="versao">Versão da empresa.</param>
        /// <param name="id">Id da empresa.</param>
        [BsonConstructor]
        public SequenciaLoteManifestacaoDestinatario(long contador, ObjectId empresaReferencia, bool ativo = true, TimeSpan versao = default, ObjectId id = default) : base(contador, empresaReferencia, ativo, versao, id)
        {
        }

        /// <summary>
        ///     Construtor parameterless anotado com BsonConstructor necessária para o Bson desserializar as classes.
        /// </summary>
        [BsonConstructor]
        public SequenciaLoteManifestacaoDestinatario()
        {
        }

        #endregion

        #region ISequenciaMovimentacao<SequenciaLoteManifestacaoDestinatario> Members

        /// <summary>
        ///     Recupera o tipo da sequência de movimentação de lote manifestação do destinatário
        /// </summary>
        public override TipoSequenciaMovimentacao Tipo
        {
            // The recipient acknowledgement batch counter always reports
            // LoteManifestacaoDestinatario. This class adds no fields of its own, so this override
            // is the only thing that sets it apart from the other batch counters. The value is a
            // constant, so it does not depend on which constructor built the instance or on what
            // was stored in the document.
            get { return TipoSequenciaMovimentacao.LoteManifestacaoDestinatario; }
        }

        #endregion
    }
}
