/*
 * Holds one recurrence history entry (time, user name, description), built either directly or
 * fluently through Criar, the Com setters and Build.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Agendamentos
{
    public class HistoricoRecorrencia
    {
        private HistoricoRecorrencia()
        {
        }

        public HistoricoRecorrencia(string nomeUsuario, string descricao)
        {
            // Local time at construction; on the fluent path it is stamped when Build runs.
            this.Data = DateTime.Now;
            this.NomeUsuario = nomeUsuario;
            this.Descricao = descricao;
        }

        public virtual DateTime Data { get; protected set; }

        public virtual string NomeUsuario { get; protected set; }

        public virtual string Descricao { get; protected set; }

        /// <summary>
        /// This draft leaves Data at its default, since the private constructor sets nothing.
        /// </summary>
        public static HistoricoRecorrencia Criar()
        {
            return new HistoricoRecorrencia();
        }

        public virtual HistoricoRecorrencia Build()
        {
            return new HistoricoRecorrencia(this.NomeUsuario, this.Descricao);
        }

        public virtual HistoricoRecorrencia ComNomeUsuario(string nomeUsuario)
        {
            // Mutates this same instance and returns it so calls chain.
            NomeUsuario = nomeUsuario;
            return this;
        }

        public virtual HistoricoRecorrencia ComDescricao(string descricao)
        {
            Descricao = descricao;
            return this;
        }
    }
}
