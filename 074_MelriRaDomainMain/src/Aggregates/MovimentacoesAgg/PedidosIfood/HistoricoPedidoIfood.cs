/*
 * Records one status-history entry of an iFood order: situation, user, note and timestamp. Criar
 * gives an empty instance. Each Com method sets one value on the receiver, then Build copies the
 * three values into a fresh instance stamped with the current local time.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosIfood
{
    /// <summary>
    /// Essa classe representa a Historico de uma entidade do aggregado PedidoIfood
    /// </summary>
    public class HistoricoPedidoIfood
    {
        #region 1 - Builder

        /// <summary>
        /// Used only by Criar. DataHora keeps its default value here because only the other
        /// constructor sets it.
        /// </summary>
        private HistoricoPedidoIfood() { }

        private HistoricoPedidoIfood(SituacaoPedidoIfood situacao, string usuario, string observacao)
        {
            Situacao = situacao;
            Usuario = usuario;
            // Local clock time at construction. In a chain such as
            // Criar().ComSituacao(s).ComUsuario(u), the returned entry carries the time of the
            // last call.
            DataHora = DateTime.Now;
            Observacao = observacao;
        }

        public virtual SituacaoPedidoIfood Situacao { get; protected set; }

        public virtual string Usuario { get; protected set; }

        public virtual DateTime DataHora { get; protected set; }

        public virtual string Observacao { get; protected set; }

        protected virtual HistoricoPedidoIfood Build()
        {
            return new HistoricoPedidoIfood
            (
                Situacao,
                Usuario,
                Observacao
            );
        }

        #endregion


        #region 2 - Fluent Creation

        public static HistoricoPedidoIfood Criar()
        {
            return new HistoricoPedidoIfood();
        }

        /// <summary>
        /// The receiver is changed before it is copied, so any other holder of that instance sees
        /// the new situation too.
        /// </summary>
        public virtual HistoricoPedidoIfood ComSituacao(SituacaoPedidoIfood situacao)
        {
            Situacao = situacao;
            return Build();
        }

        public virtual HistoricoPedidoIfood ComUsuario(string usuario)
        {
            Usuario = usuario;
            return Build();
        }

        public virtual HistoricoPedidoIfood ComObservacao(string observacao)
        {
            Observacao = observacao;
            return Build();
        }

        #endregion
    }
}
