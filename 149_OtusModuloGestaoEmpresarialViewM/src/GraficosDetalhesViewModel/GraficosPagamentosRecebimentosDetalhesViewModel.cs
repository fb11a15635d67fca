/*
 * Drives the payables and receivables detail screen: it fetches payments and receipts for a date
 * range, pushes them to the chart and fills a currency summary. ProjectedAsViewModel sets the
 * range to the part of today so far, creates Resumo and the chart form, then runs the first
 * search, and PesquisarCommand runs it again. The form gets
 * AtualizarGraficosPagamentoRecebimentos, and the action passed back through it is kept and called
 * with each result. Errors from a search are reported in a dialog.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service;
using Otus.Modulo.GestaoEmpresarial.Interfaces;
using Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosBase;
using Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosPagamentosRecebimentos;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel
{
    public class GraficosPagamentosRecebimentosDetalhesViewModel : ViewModelValidationBase, IViewModelGraficoGestaoEmpresarial
    {
        #region Atributos

        private readonly IWService _service;
        private readonly IExecutarProcessoService _executarProcessoService;
        /// <summary>
        /// Chart update action set through AtualizarGraficosPagamentoRecebimentos and called by
        /// Pesquisar with each successful result.
        /// </summary>
        private Action<IEnumerable<PagamentoRecebimentoGestaoEmpresarialDto>> _atualizarGraficosPagamentosRecebimentosAction;

        #endregion

        #region Constructors

        public GraficosPagamentosRecebimentosDetalhesViewModel(IWService service, IExecutarProcessoService executarProcessoService)
        {
            _service = service;
            _executarProcessoService = executarProcessoService;

            PesquisarCommand = new DelegateCommand(Pesquisar);
        }

        #endregion

        #region Propriedades

        public ICommand PesquisarCommand { get; set; }

        public DateTime DataHoraInicial
        {
            get { return GetProperty(() => DataHoraInicial); }
            set { SetProperty(() => DataHoraInicial, value); }
        }

        public DateTime DataHoraFinal
        {
            get { return GetProperty(() => DataHoraFinal); }
            set { SetProperty(() => DataHoraFinal, value); }
        }

        public Lista<PropriedadeInformacao> Resumo
        {
            get { return GetProperty(() => Resumo); }
            set { SetProperty(() => Resumo, value); }
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Queues ObterPagamentosRecebimentos on AdicionarProcesso, filtering by PorDataEmissao
        /// between the current DataHoraInicial and DataHoraFinal. The first delegate stores the
        /// result in the captured local and the second consumes it.
        /// </summary>
        private void Pesquisar()
        {
            IEnumerable<PagamentoRecebimentoGestaoEmpresarialDto> pagamentosRecebimentos = null;
            _executarProcessoService.AdicionarProcesso(() =>
            {
                pagamentosRecebimentos =
                    _service.Canal(
                        (IGestaoEmpresarialModuleService service) =>
                        service.ObterPagamentosRecebimentos(new PesquisaDto
                        {
                            Informacao = new PesquisaGestaoEmpresarialFinanceiroDto
                            {
                                FiltroDataHora = FiltroDataHoraFinanceiro.PorDataEmissao,
                                DataHoraInicial = DataHoraInicial,
                                DataHoraFinal = DataHoraFinal
                            }
                        }));
            }, (retorno) =>
            {
                try
                {
                    // An Exception passed as retorno is rethrown so the catch below shows its
                    // message; chart and summary failures end up in that catch too.
                    var exception = retorno as Exception;
                    if (exception != null)
                        throw exception;

                    _atualizarGraficosPagamentosRecebimentosAction(pagamentosRecebimentos);
                    AtualizarResumo(pagamentosRecebimentos);
                }
                catch (Exception ex)
                {
                    DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
                }
            });
        }

        /// <summary>
        /// Clears Resumo and adds exactly two currency lines, receivables first, so Resumo must
        /// have been created beforehand.
        /// </summary>
        private void AtualizarResumo(IEnumerable<PagamentoRecebimentoGestaoEmpresarialDto> pagamentosRecebimentos)
        {
            Resumo.Limpar();

            // Receivables are the RecebimentoGestaoEmpresarialDto items with Situacao code 1 or 2,
            // each counted as Valor plus Juro plus Multa minus ValorTaxa. For example, Valor 100,
            // Juro 2, Multa 1 and ValorTaxa 3 give 100. The ?. accesses make each term nullable,
            // so if the conversion yields null, that element's expression is null and Sum leaves
            // it out.
            var totalRecebimentos =
                pagamentosRecebimentos
                    .Where(
                        r =>
                            r is RecebimentoGestaoEmpresarialDto &&
                            (r.Situacao.Codigo == 1 ||
                            r.Situacao.Codigo == 2)).Sum(r => r.Valor + r.To<RecebimentoGestaoEmpresarialDto>()?.Juro + r.To<RecebimentoGestaoEmpresarialDto>()?.Multa - r.To<RecebimentoGestaoEmpresarialDto>()?.ValorTaxa);
            Resumo.Adicionar(new PropriedadeInformacao("Total em contas à receber:", $"{totalRecebimentos:c2}"));

            // Payables are the PagamentoGestaoEmpresarialDto items with the same situation codes,
            // counting Valor only. An empty result prints zero in currency form.
            var totalPagamentos =
                pagamentosRecebimentos
                    .Where(
                        p =>
                            p is PagamentoGestaoEmpresarialDto &&
                            (p.Situacao.Codigo == 1 ||
                            p.Situacao.Codigo == 2)).Sum(p => p.Valor);
            Resumo.Adicionar(new PropriedadeInformacao("Total em contas à pagar:", $"{totalPagamentos:c2}"));
        }

        /// <summary>
        /// The range starts at midnight today and ends now. Resumo and Formulario are assigned
        /// before Pesquisar because its completion writes to Resumo and calls the stored chart
        /// action.
        /// </summary>
        public void ProjectedAsViewModel()
        {
            DataHoraInicial = DateTime.Now.Date;
            DataHoraFinal = DateTime.Now;
            Resumo = new Lista<PropriedadeInformacao>();
            Formulario = new GraficoPagamentosRecebimentosFormulario(AtualizarGraficosPagamentoRecebimentos);

            Pesquisar();
        }

        public void ProjectedAsListaViewModel()
        {
        }

        /// <summary>
        /// Handed to the chart form; it stores the action it receives, replacing any earlier one,
        /// for Pesquisar to call.
        /// </summary>
        private void AtualizarGraficosPagamentoRecebimentos(Action<IEnumerable<PagamentoRecebimentoGestaoEmpresarialDto>> atualizarGraficosPagamentosRecebimentosAction)
        {
            _atualizarGraficosPagamentosRecebimentosAction = atualizarGraficosPagamentosRecebimentosAction;
        }

        #endregion

        #region IViewModelGraficoGestaoEmpresarial

        public Formulario Formulario { get; set; }

        #endregion

        #region IDisposable

        /// <summary>
        /// Disposes the form and the summary list, then clears both references before the base
        /// disposal.
        /// </summary>
        public override void Dispose()
        {
            Formulario?.Dispose();
            Resumo?.Dispose();

            Formulario = null;
            Resumo = null;

            base.Dispose();
        }

        #endregion
    }
}
