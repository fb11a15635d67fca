/*
 * Records one entry in an industry budget's history: a movement situation, a user name, an
 * observation and a timestamp. Instances are built fluently: Criar returns a blank instance, the
 * Com methods set its properties and return it for chaining, and Build copies those values into a
 * new instance through the validating constructor. Only the instance returned by Build is
 * validated and gets DataHora.
 */
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using System;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.Orcamentos
{
    public class HistoricoOrcamentoIndustria
    {
        #region Construtores

        /// <summary>
        /// Leaves every property at its default, so the instance from Criar holds no checked
        /// values.
        /// </summary>
        private HistoricoOrcamentoIndustria() { }

        /// <summary>
        /// Both checks run before any property is assigned, and nomeUsuario must have at least one
        /// character.
        /// </summary>
        private HistoricoOrcamentoIndustria(SituacaoMovimentacao situacao, string nomeUsuario, string observacao)
        {
            AssertionConcern.AssertArgumentNotNull(situacao, string.Format(Messages.exception_NaoPodeSerNulo, "Situacao", GetType().Name));
            AssertionConcern.AssertArgumentLength(nomeUsuario, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "nomeUsuario", GetType().Name));

            Situacao = situacao;
            NomeUsuario = nomeUsuario;
            // A null or empty observation falls back to the situation's description, e.g.
            // observacao "" with Descricao "Aprovado" stores "Aprovado".
            Observacao = string.IsNullOrEmpty(observacao) ? situacao.Descricao : observacao;
            // Local time taken when Build runs, not when Criar was called.
            DataHora = DateTime.Now;
        }

        #endregion Construtores

        #region Propriedades

        public virtual SituacaoMovimentacao Situacao { get; protected set; }

        public virtual string NomeUsuario { get; protected set; }

        public virtual string Observacao { get; protected set; }

        public virtual DateTime DataHora { get; protected set; }

        #endregion Propriedades

        #region Metodos

        /// <summary>
        /// Cria uma nova instancia da classe HistoricoOrcamentoIndustria
        /// </summary>
        public static HistoricoOrcamentoIndustria Criar()
        {
            return new HistoricoOrcamentoIndustria();
        }

        /// <summary>
        /// Insere a propriedade Situacao na instancia de HistoricoOrcamentoIndustria
        /// </summary>
        public virtual HistoricoOrcamentoIndustria ComSituacao(SituacaoMovimentacao situacao)
        {
            Situacao = situacao;

            return this;
        }

        /// <summary>
        /// Insere a propriedade NomeUsuario na instancia de HistoricoOrcamentoIndustria
        /// </summary>
        public virtual HistoricoOrcamentoIndustria ComNomeUsuario(string nomeUsuario)
        {
            NomeUsuario = nomeUsuario;

            return this;
        }

        /// <summary>
        /// Insere a propriedade Observacao na instancia de HistoricoOrcamentoIndustria
        /// </summary>
        public virtual HistoricoOrcamentoIndustria ComObservacao(string observacao)
        {
            Observacao = observacao;

            return this;
        }

        /// <summary>
        /// Constroi na instancia de HistoricoOrcamentoIndustria
        /// </summary>
        public virtual HistoricoOrcamentoIndustria Build()
        {
            // The builder instance is left unchanged, so calling Build again yields another
            // instance with a new timestamp.
            return new HistoricoOrcamentoIndustria(Situacao, NomeUsuario, Observacao);
        }
        #endregion Metodos
    }
}
