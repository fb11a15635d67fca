/*
 * Builds the financial screen from four tabs, in order: accounts, account movements, payments and
 * receipts. Each tab wraps a detail view model built from the delegates passed in. The
 * account-movement search delegate feeds both of the first two tabs. obterContas reaches only the
 * movements view model, whose constructor calls it at once, so creating this form runs that lookup
 * synchronously.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.FinanceiroDetalhesViewModel
{
    public class FinanceiroFormulario : Formulario
    {
        public FinanceiroFormulario(Action<PesquisaDto, Action<IEnumerable<ContaMovimentacaoDto>>> pesquisarContasMovimentacao,
            Func<IEnumerable<ContaDto>> obterContas,
            Action<PesquisaDto, Action<IEnumerable<PagamentoGestaoEmpresarialDto>>> pesquisarPagamentos,
            Action<PesquisaDto, Action<IEnumerable<RecebimentoGestaoEmpresarialDto>>> pesquisarRecebimento,
            IImpressaoRelatorioService impressaoRelatorioService)
        {
            // All four detail view models share the same report-printing service instance.
            AdicionarProjetarAbas(
                new FinanceiroContaDetalheAbaViewModel(new FinanceiroContaDetalheViewModel(pesquisarContasMovimentacao, impressaoRelatorioService)),
                new FinanceiroMovimentoContaDetalheAbaViewModel(new FinanceiroMovimentoContaDetalheViewModel(pesquisarContasMovimentacao, obterContas, impressaoRelatorioService)),
                new FinanceiroPagamentoDetalheAbaViewModel(new FinanceiroPagamentoDetalheViewModel(pesquisarPagamentos, impressaoRelatorioService)),
                new FinanceiroRecebimentoDetalheAbaViewModel(new FinanceiroRecebimentoDetalheViewModel(pesquisarRecebimento, impressaoRelatorioService)));
        }
    }
}
