/*
 * Builds the financial detail form as four tabs: annual chart-of-accounts balance, annual
 * cost-center balance, annual account balances, and annual receivables and payables. Each tab
 * wraps a detail view model that gets one of the four search callbacks, plus the shared
 * account-loading function and the printing service. The form holds no data itself. Running each
 * search is left to whoever supplied the callbacks, and results reach the detail view models
 * through their own SetarResultado methods.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Financeiros.Balancetes;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.FluxosCaixa;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.DemonstrativoResultado.ViewModels.FinanceiroDetalhesViewModel
{
    public class FinanceiroFormulario : Formulario
    {
        public FinanceiroFormulario(Action<BalanceteBaseDto> pesquisarBalancetePlanoContas,
            Action<BalanceteBaseDto> pesquisarBalanceteCentroCustos,
            Action<FluxoCaixaBaseDto> pesquisarContasSaldos,
            Action<FluxoCaixaBaseDto> pesquisarRecebimentosPagamentos,
            Func<IEnumerable<ContaDto>> obterContas,
            IImpressaoRelatorioService impressaoRelatorioService)
        {
            // Tabs are added in this order. The account-balance and receivables/payables view
            // models call obterContas inside their constructors, so that function must already be
            // able to return accounts when this form is built.
            AdicionarProjetarAbas(
                new FinanceiroBalanceteAnualPlanosContaDetalheAbaViewModel(
                    new FinanceiroBalanceteAnualPlanosContaDetalheViewModel(pesquisarBalancetePlanoContas, obterContas, impressaoRelatorioService)),
                new FinanceiroBalanceteAnualCentrosCustoDetalheAbaViewModel(
                    new FinanceiroBalanceteAnualCentrosCustoDetalheViewModel(pesquisarBalanceteCentroCustos, obterContas, impressaoRelatorioService)),
                new FinanceiroSaldosContasAnualDetalheAbaViewModel(
                    new FinanceiroSaldosContasAnualDetalheViewModel(pesquisarContasSaldos, obterContas, impressaoRelatorioService)),
                new FinanceiroRecebimentoPagamentoAnualDetalheAbaViewModel(
                    new FinanceiroRecebimentoPagamentoAnualDetalheViewModel(pesquisarRecebimentosPagamentos, obterContas, impressaoRelatorioService)));
        }
    }
}
