/*
 * Turns a raw account-movement row into a view object. When a referenced account,
 * chart-of-accounts entry or cost center is not found in InformacaoPropriedade, a configured
 * default from InformacaoPadrao takes its place. SetarMovimentoConta builds CreditoDebito before
 * SetarPlanoConta because the fallback chart entry depends on whether the movement is a debit. A
 * null or empty description is replaced by a fixed placeholder text.
 */
using TalriBex.Database.Models;
using TalriBex.Framework.Models.Enums.PagamentosRecebimentos;
using TalriBex.Framework.Models.PagamentosRecebimentos.Objects;
using TalriBex.Framework.Models.PagamentosRecebimentos.Objects.MovimentoContas;
using TalriBex.Framework.Services.Dados;
using System;
using System.Linq;
using TalriBex.Framework.Helpers;

namespace TalriBex.Framework.Models.PagamentosRecebimentos
{
    public class MovimentoContaConversao
    {
        public void SetarMovimentoConta(int id, DateTime dataHoraCompetencia, string descricao, string documento, string tipoMovimentoConta, int tipoCreditoDebito, decimal valor, int idConta, int idPlanoConta, int idCentroCusto)
        {
            Id = id;
            DataHoraCompetencia = dataHoraCompetencia;
            Descricao = descricao.IsNotNullOrEmpty() ? descricao : "Laçamento sem descrição informada";
            Documento = documento;
            TipoMovimentoConta = tipoMovimentoConta.StringToEnum<TipoMovimentoConta>();
            // The int is cast straight to TipoCreditoDebito with no range check. This call must
            // come before SetarPlanoConta, which reads CreditoDebito when it needs a fallback.
            SetarCreditoDebito((TipoCreditoDebito)tipoCreditoDebito, valor);
            SetarConta(idConta);
            SetarPlanoConta(idPlanoConta);
            SetarCentroCusto(idCentroCusto);
        }

        private void SetarCreditoDebito(TipoCreditoDebito tipoCreditoDebito, decimal valor)
        {
            CreditoDebito = new CreditoDebito(tipoCreditoDebito, valor);
        }

        private void SetarConta(int idConta)
        {
            var conta = InformacaoPropriedade.Contas[idConta].SingleOrDefault();
            // A missing account falls back to the default account, built from the text of its Id
            // only.
            Conta = conta != null
                ? new Conta(conta)
                : new Conta(InformacaoPadrao.ContaPadrao.Id.ToString());
        }

        private void SetarPlanoConta(int idPlanoConta)
        {
            var planoConta = InformacaoPropriedade.PlanosConta[idPlanoConta].SingleOrDefault();
            PlanoConta = planoConta != null
                ? new PlanoConta(planoConta)
                : ObterPlanoContaPadrao();
        }

        private PlanoConta ObterPlanoContaPadrao()
        {
            // A debit falls back to PlanoContaEntradaPadrao and any other type to
            // PlanoContaSaidaPadrao. For example, a Debito movement with an unknown idPlanoConta
            // gets the entrada default's Id and CodigoUnico.
            if (CreditoDebito.TipoCreditoDebito == TipoCreditoDebito.Debito)
                return new PlanoConta(InformacaoPadrao.PlanoContaEntradaPadrao.Id.ToString(), InformacaoPadrao.PlanoContaEntradaPadrao.CodigoUnico);
            
            return new PlanoConta(InformacaoPadrao.PlanoContaSaidaPadrao.Id.ToString(), InformacaoPadrao.PlanoContaSaidaPadrao.CodigoUnico);
        }

        private void SetarCentroCusto(int idCentroCusto)
        {
            var centroCusto = InformacaoPropriedade.CentrosCusto[idCentroCusto].SingleOrDefault();
            // A missing cost center falls back to CentroCustoPadrao, passing both its Id as text
            // and its CodigoUnico.
            CentroCusto = centroCusto != null
                ? new CentroCusto(centroCusto)
                : new CentroCusto(InformacaoPadrao.CentroCustoPadrao.Id.ToString(), InformacaoPadrao.CentroCustoPadrao.CodigoUnico);
        }

        public int Id { get; private set; }
        public DateTime DataHoraCompetencia { get; private set; }
        public string Descricao { get; private set; }
        public string Documento { get; private set; }
        public TipoMovimentoConta TipoMovimentoConta { get; private set; }
        /// <summary>
        /// Null-object defaults keep these four properties non-null before SetarMovimentoConta
        /// runs.
        /// </summary>
        public CreditoDebito CreditoDebito { get; private set; } = new CreditoDebitoNull();
        public Conta Conta { get; private set; } = new ContaNull();
        public PlanoConta PlanoConta { get; private set; } = new PlanoContaNull();
        public CentroCusto CentroCusto { get; private set; } = new CentroCustoNull();
    }
}
