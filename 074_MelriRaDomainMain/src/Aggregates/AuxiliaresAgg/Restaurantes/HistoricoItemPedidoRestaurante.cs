/*
 * Holds a situation value, a user name and a timestamp, set through a fluent chain started by
 * Criar. Each Com method stores its value and then returns a fresh object from Build, whose
 * constructor stamps DataHora with the current local time.
 */
using System;
using MelriRa.Infrastructure.Crosscutting;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes
{
    public class HistoricoItemPedidoRestaurante
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private HistoricoItemPedidoRestaurante()
        {
        }

        /// <summary>
        /// DateTime.Now is read when this constructor runs, so DataHora records the moment of the
        /// last Build in a chain rather than when Criar was called.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private HistoricoItemPedidoRestaurante(Infrastructure.Crosscutting.Enum.SituacaoItemPedidoRestaurante situacao,
                                               string nomeUsuario)
        {
            this.Situacao = situacao;
            this.NomeUsuario = nomeUsuario;
            this.DataHora = DateTime.Now;
        }

        public virtual Infrastructure.Crosscutting.Enum.SituacaoItemPedidoRestaurante Situacao { get; protected set; }
        public virtual string NomeUsuario { get; protected set; }
        public virtual DateTime DataHora { get; protected set; }

        /// <summary>
        /// The object returned here keeps DataHora at DateTime.MinValue; only objects produced by
        /// Build carry a real time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HistoricoItemPedidoRestaurante Criar()
        {
            return new HistoricoItemPedidoRestaurante();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual HistoricoItemPedidoRestaurante ComSituacao(Infrastructure.Crosscutting.Enum.SituacaoItemPedidoRestaurante situacao)
        {
            this.Situacao = situacao;
            return (HistoricoItemPedidoRestaurante)this.Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual HistoricoItemPedidoRestaurante ComNomeUsuario(string nomeUsuario)
        {
            this.NomeUsuario = nomeUsuario;
            return (HistoricoItemPedidoRestaurante)this.Build();
        }

        /// <summary>
        /// Example: Criar().ComSituacao(s).ComNomeUsuario(n) builds twice; the final object holds s
        /// and n with the time of the second build, while the intermediate objects also keep the
        /// values set on them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual HistoricoItemPedidoRestaurante Build()
        {
            return new HistoricoItemPedidoRestaurante(this.Situacao, (string)this.NomeUsuario);
        }
    }
}
