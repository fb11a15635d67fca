using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    /// <summary>
    ///     Classe de sequência de movimentação de pedir menu
    /// </summary>
    [BsonIgnoreExtraElements(Inherited = true)]
    [BsonDiscriminator(RootClass = false)]
    public class SequenciaPedirMenu : SequenciaMovimentacao
    {
        #region Construtores

        /// <summary>
        ///     <para>Construtor de SequenciaPedirMenu que recebe os parâmetros necessários ser instanciada.</para>
        /// </summary>
        /// <param name="contador"> Contador da sequência de movimentação de pedir menu.</param>
        /// <param name="empresaReferencia">Id da empresa.</param>
        /// <param name="ativo"> Atribui o contador à empresa.</param>
        /// <param name="versao">Versão da empresa.</param>
        /// <param name="id">Id da empresa.</param>
        [BsonConstructor]
        public SequenciaPedirMenu(long contador, ObjectId empresaReferencia, bool ativo = true, TimeSpan versao = default, ObjectId id = default) : base(contador, empresaReferencia, ativo, versao, id)
        {
        }

        /// <summary>
        ///     Construtor parameterless anotado com BsonConstructor necessária para o Bson desserializar as classes.
        /// </summary>
        [BsonConstructor]
        public SequenciaPedirMenu()
        {
        }

        #endregion

        #region ISequenciaMovimentacao<SequenciaPedirMenu> Members

        /// <summary>
        ///     Recupera o tipo da sequência de movimentação de pedir menu.
        /// </summary>
        public override TipoSequenciaMovimentacao Tipo
        {
            // The menu order counter always reports PedirMenu. The value is a constant, so it does
            // not depend on which constructor built the instance. Code that selects a counter by
            // Tipo depends on this member staying distinct from the members returned by the other
            // subclasses.
            get { return TipoSequenciaMovimentacao.PedirMenu; }
        }

        #endregion
    }
}
