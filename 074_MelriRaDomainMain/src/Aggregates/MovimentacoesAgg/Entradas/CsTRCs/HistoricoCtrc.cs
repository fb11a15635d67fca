/*
 * Base type for history entries: the protected constructor stamps the local time and user name,
 * and each subclass formats them through ObterHistorico.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs
{
    public abstract class HistoricoCtrc
    {
        protected HistoricoCtrc(string nomeUsuario)
            : this()
        {
            Data = DateTime.Now;
            NomeUsuario = nomeUsuario;
        }

        /// <summary>
        /// Leaves Data at DateTime.MinValue and NomeUsuario null.
        /// </summary>
        public HistoricoCtrc()
        {
        }

        public virtual DateTime Data { get; protected set; }
        public virtual string NomeUsuario { get; protected set; }

        public abstract string ObterHistorico();
    }
}
