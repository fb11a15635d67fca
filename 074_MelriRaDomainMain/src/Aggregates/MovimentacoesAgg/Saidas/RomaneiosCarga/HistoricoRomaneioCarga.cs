/*
 * Records one status entry of a load manifest's history: situation, date, user name and a note.
 * Instances come from the checked constructor, or from Criar plus chained Com calls and Build,
 * which passes the collected values through that constructor.
 */
using System;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosCarga
{
    public class HistoricoRomaneioCarga
    {
        public virtual SituacaoMovimentacao Situacao { get; protected set; }

        public virtual DateTime Data { get; protected set; }

        public virtual string NomeUsuario  { get; protected set; }

        public virtual string Observacao { get; protected set; }

        /// <summary>
        /// Leaves every property at its default; Criar uses it, so builder instances skip the note
        /// check until Build.
        /// </summary>
        private HistoricoRomaneioCarga()
        {
        }

        public HistoricoRomaneioCarga(SituacaoMovimentacao situacao, DateTime data, string nomeUsuario, string observacao)
        {
            this.Situacao = situacao;
            this.Data = data;
            this.NomeUsuario = nomeUsuario;

            // The note needs at least 5 characters, so a 4-character note fails, reported with the
            // property and class name.
            AssertionConcern.AssertArgumentLength(observacao, 5, int.MaxValue, string.Format(Messages.exception_Invalido, "Observacao", GetType().Name));
            this.Observacao = observacao;
        }

        public virtual HistoricoRomaneioCarga Build()
        {
            // A fresh, checked instance; the builder itself stays unchanged.
            return new HistoricoRomaneioCarga(this.Situacao, this.Data, this.NomeUsuario, this.Observacao);
        }

        public static HistoricoRomaneioCarga Criar()
        {
            return new HistoricoRomaneioCarga();
        }

        /// <summary>
        /// Each Com method mutates this instance and returns it for chaining.
        /// </summary>
        public virtual HistoricoRomaneioCarga ComSituacao(SituacaoMovimentacao situacao)
        {
            this.Situacao = situacao;

            return this;
        }

        public virtual HistoricoRomaneioCarga ComData(DateTime data)
        {
            this.Data = data;

            return this;
        }

        public virtual HistoricoRomaneioCarga ComNomeUsuario(string nomeusuario)
        {
            this.NomeUsuario = nomeusuario;

            return this;
        }

        public virtual HistoricoRomaneioCarga ComObservacao(string observacao)
        {
            this.Observacao = observacao;

            return this;
        }
    }
}
