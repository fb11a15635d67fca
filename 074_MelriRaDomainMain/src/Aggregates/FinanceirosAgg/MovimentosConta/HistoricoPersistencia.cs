/*
 * The base for history entries, holding the user name and the time of the entry. Each subtype
 * supplies ToHistorico to turn that data into a text line.
 */
using System;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta
{
    public abstract class HistoricoPersistencia
    {
        public abstract string ToHistorico { get; }

        private string nomeUsuario;
        private DateTime data;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected HistoricoPersistencia(string nomeUsuario)
        {
            this.NomeUsuario = nomeUsuario;
            // DateTime.Now takes the local clock time at construction, so entries made on machines
            // in different time zones do not line up.
            this.Data = DateTime.Now;
        }

        public virtual string NomeUsuario { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.nomeUsuario; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { this.nomeUsuario = value; } }
        public virtual DateTime Data { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.data; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { this.data = value; } }

        /// <summary>
        /// Leaves NomeUsuario null and Data at its default, so a loader or subclass must fill them
        /// in through the protected setters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HistoricoPersistencia() { }
    }
}
