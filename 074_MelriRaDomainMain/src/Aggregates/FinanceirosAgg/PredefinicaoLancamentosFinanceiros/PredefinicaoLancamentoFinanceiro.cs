/*
 * Persisted entity, kept in the PredefinicaoLancamentosFinanceiros collection, that holds a
 * description, an observation, a PlanoConta, a CentroCusto and a CreditoDebito. Both constructors
 * are private, so callers start from Criar(), which gives an empty unvalidated instance. They fill
 * it through the fluent Com* methods, which mutate and return the same object. Build() then makes
 * a separate instance through the full constructor. Only that constructor validates, so a built
 * instance needs a non-empty Descricao and a non-null CreditoDebito.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos;
using System;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using static System.String;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using Res = MelriRa.Domain.Main.Resources.Messages;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PredefinicaoLancamentosFinanceiros
{
    [CollectionNameAttribute("PredefinicaoLancamentosFinanceiros")]
    public class PredefinicaoLancamentoFinanceiro : Entity
    {
        #region Propriedades

        public virtual string Descricao { get; protected set; }

        public virtual string Observacao { get; protected set; }

        public virtual PlanoConta PlanoConta { get; protected set; }

        public virtual CentroCusto CentroCusto { get; protected set; }

        public virtual CreditoDebito CreditoDebito { get; protected set; }
        #endregion


        #region Construtores

        /// <summary>
        /// Used only by Criar; it sets no properties, and the base state stays at its defaults
        /// until the Com* calls.
        /// </summary>
        PredefinicaoLancamentoFinanceiro()
        {
        }

        PredefinicaoLancamentoFinanceiro(
            string descricao,
            string observacao,
            PlanoConta planoConta,
            CentroCusto centroCusto,
            CreditoDebito creditoDebito,
            bool ativo = true,
            TimeSpan versao = default(TimeSpan),
            ObjectId id = default(ObjectId))
            : base(ativo, versao, id)
        {
            // Requires a Descricao at least one character long. The upper bound of int.MaxValue
            // puts no real limit on length.
            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, Format(Res.exception_Invalido, nameof(descricao), GetType().Name));
            // PlanoConta, CentroCusto and Observacao are not checked and may be null;
            // CreditoDebito may not.
            AssertionConcern.AssertArgumentNotNull(creditoDebito, Format(Res.exception_NaoPodeSerNulo, nameof(creditoDebito), GetType().Name));
            Descricao = descricao;
            Observacao = observacao;
            PlanoConta = planoConta;
            CentroCusto = centroCusto;
            CreditoDebito = creditoDebito;
            // Split() with no arguments breaks on whitespace, so "Aluguel sala" adds "Aluguel" and
            // "sala" as search terms.
            AdicionarInformacaoPesquisa(descricao.Split());
        }

        #endregion

        #region Métodos

        public static PredefinicaoLancamentoFinanceiro Criar() => new PredefinicaoLancamentoFinanceiro();

        public virtual PredefinicaoLancamentoFinanceiro ComId(string id)
        {
            // When TryParse fails, result keeps its default value. An unparsable id therefore sets
            // an empty ObjectId and throws no exception.
            ObjectId.TryParse(id, out ObjectId result);
            Id = result;
            return this;
        }

        public virtual PredefinicaoLancamentoFinanceiro ComVersao(TimeSpan versao)
        {
            Versao = versao;
            return this;
        }

        public virtual PredefinicaoLancamentoFinanceiro ComAtivo(bool ativo)
        {
            Ativo = ativo;
            return this;
        }

        public virtual PredefinicaoLancamentoFinanceiro ComDescricao(string descricao)
        {
            Descricao = descricao;
            return this;
        }

        public virtual PredefinicaoLancamentoFinanceiro ComObservacao(string observacao)
        {
            Observacao = observacao;
            return this;
        }

        public virtual PredefinicaoLancamentoFinanceiro ComPlanoConta(PlanoConta planoConta)
        {
            PlanoConta = planoConta;
            return this;
        }

        public virtual PredefinicaoLancamentoFinanceiro ComCentroCusto(CentroCusto centroCusto)
        {
            CentroCusto = centroCusto;
            return this;
        }

        public virtual PredefinicaoLancamentoFinanceiro ComCreditoDebito(CreditoDebito creditoDebito)
        {
            CreditoDebito = creditoDebito;
            return this;
        }

        /// <summary>
        /// Returns a new validated object, not this one, and carries over Ativo, Versao and Id as
        /// well as the five data properties.
        /// </summary>
        public virtual PredefinicaoLancamentoFinanceiro Build() => new PredefinicaoLancamentoFinanceiro(Descricao, Observacao, PlanoConta, CentroCusto, CreditoDebito, Ativo, Versao, Id);
        #endregion
    }

}
