/*
 * Builds an entry of an industry production history in two steps: a fluent draft is filled in,
 * then copied into a finished record. Criar returns a blank draft. The Com methods set its fields
 * and return the same instance, so calls can chain. Build creates a separate instance stamped with
 * the current local time.
 */
#pragma warning disable
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao
{
    public partial class HistoricoIndustria
    {
        public virtual DateTime DataHora { get; protected set; }

        public virtual DateTime DataHoraInicio { get; protected set; }

        public virtual string Observacao { get; protected set; }

        public virtual string NomeUsuario { get; protected set; }

        public virtual SituacaoMovimentacao Situacao { get; protected set; }

        private HistoricoIndustria()
        {
            ConstructorInitializing();
            ConstructorInitialized(this);
        }

        /// <summary>
        /// The draft never gets DataHora set, so it stays at default(DateTime) until Build makes
        /// the copy.
        /// </summary>
        public static HistoricoIndustria Criar()
        {
            return new HistoricoIndustria();
        }

        public virtual HistoricoIndustria ComObservacao(string observacao)
        {
            Observacao = observacao;
            return this;
        }

        public virtual HistoricoIndustria ComNomeUsuario(string nomeUsuario)
        {
            NomeUsuario = nomeUsuario;
            return this;
        }

        public virtual HistoricoIndustria ComSituacao(SituacaoMovimentacao situacao)
        {
            Situacao = situacao;
            return this;
        }

        public virtual HistoricoIndustria ComDataHoraInicio(DateTime data)
        {
            DataHoraInicio = data;
            return this;
        }

        /// <summary>
        /// Both hooks run before any field is assigned, so they see only default values here.
        /// </summary>
        private HistoricoIndustria(string observacao, string nomeUsuario, SituacaoMovimentacao situacao, DateTime dataHoraInicio) //quem cria esse construtor é o Build internamente, pra fazer copia
        {
            ConstructorInitializing();
            ConstructorInitialized(this);
            // A null or empty observation falls back to the situation's description, e.g. a draft
            // with only ComSituacao set gets that description as its Observacao.
            if (string.IsNullOrEmpty(observacao))
            {
                observacao = situacao.Descricao;
            }
            DataHora = DateTime.Now;
            DataHoraInicio = dataHoraInicio;
            Observacao = observacao;
            NomeUsuario = nomeUsuario;
            Situacao = situacao;

        }

        /// <summary>
        /// Each call makes a new record with a fresh DataHora, while the draft itself is left
        /// unchanged and can be built again.
        /// </summary>
        public virtual HistoricoIndustria Build()
        {
            var entity = new HistoricoIndustria(Observacao, NomeUsuario, Situacao, DataHoraInicio);
            return entity;
        }

        #region Partial Methods

        partial void ConstructorInitializing();

        partial void ConstructorInitialized(HistoricoIndustria instance);

        #endregion
    }
}
#pragma warning restore
