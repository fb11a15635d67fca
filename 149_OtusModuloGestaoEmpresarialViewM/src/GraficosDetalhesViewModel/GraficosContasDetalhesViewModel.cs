/*
 * Loads account balances for a date range and feeds them both to a chart form and to a text
 * summary list. ProjectedAsViewModel sets the range from midnight today until now, creates the
 * summary list and the chart form, then runs the first search. Pesquisar queues the service call
 * on the process executor. Its completion callback passes the results to the action the form
 * registered through AtualizarGraficosContas and then rebuilds Resumo. A failure returned by the
 * executor and an error thrown while updating are both shown in a message dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service;
using Otus.Modulo.GestaoEmpresarial.Interfaces;
using Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosBase;
using Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosContas;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel
{
    public class GraficosContasDetalhesViewModel : ViewModelValidationBase, IViewModelGraficoGestaoEmpresarial
    {
        private readonly IWService _service;
        private readonly IExecutarProcessoService _executarProcessoService;
        /// <summary>
        /// Chart update callback that the form registers through AtualizarGraficosContas.
        /// Pesquisar's completion invokes it, so it must be set before a search finishes.
        /// </summary>
        private Action<IEnumerable<ContaMovimentacaoDto>> _atualizarGraficosContasAction;

        public GraficosContasDetalhesViewModel(IWService service, IExecutarProcessoService executarProcessoService)
        {
            _service = service;
            _executarProcessoService = executarProcessoService;
            PesquisarCommand = new DelegateCommand(Pesquisar);
        }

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

        private void Pesquisar()
        {
            // Set inside the queued work and read in the completion callback, so it carries the
            // result from one to the other.
            IEnumerable<ContaMovimentacaoDto> pagamentosRecebimentos = null;

            _executarProcessoService.AdicionarProcesso(() =>
             {
                 pagamentosRecebimentos = _service.Canal<IGestaoEmpresarialModuleService, IEnumerable<ContaMovimentacaoDto>>(service =>
                     service.ObterContasMovimentacoes(new PesquisaDto {
                         Informacao = new PesquisaGestaoEmpresarialFinanceiroDto {
                             FiltroDataHora = FiltroDataHoraFinanceiro.DataEmissao,
                             DataHoraInicial = DataHoraInicial,
                             DataHoraFinal = DataHoraFinal
                         }
                     }));
             },
             (retorno) =>
             {
                 try
                 {
                     // The executor passes a failure to the completion as its argument, and
                     // rethrowing it sends it to the same dialog as update errors.
                     if (retorno is Exception ex)
                         throw ex;

                     _atualizarGraficosContasAction(pagamentosRecebimentos);

                     AtualizarResumo(pagamentosRecebimentos);
                 }
                 catch (Exception e)
                 {
                     DialogoFactory.MostrarDialogoConfirma(e.Message, false);
                 }
             });
        }

        /// <summary>
        /// Rebuilds the summary from scratch with one entry per account: its description and its
        /// balance formatted as currency with two decimals under the current culture, so 1500.5
        /// shows as 1500.50. Resumo must already exist, which ProjectedAsViewModel ensures.
        /// </summary>
        private void AtualizarResumo(IEnumerable<ContaMovimentacaoDto> contasMovimentacao)
        {
            Resumo.Limpar();
            foreach (var contaMovimentacao in contasMovimentacao)
            {
                Resumo.Adicionar(new PropriedadeInformacao(contaMovimentacao.Descricao, $"Saldo: {contaMovimentacao.Saldo:c2}"));
            }
        }

        public void ProjectedAsViewModel()
        {
            // At 14:30 this gives a range from 00:00 to 14:30 of the same day.
            DataHoraInicial = DateTime.Now.Date;
            DataHoraFinal = DateTime.Now;

            Resumo = new Lista<PropriedadeInformacao>();
            // The form receives AtualizarGraficosContas, which is how it supplies the action that
            // Pesquisar later calls.
            Formulario = new GraficoContasFormulario(AtualizarGraficosContas);

            Pesquisar();
        }

        public void ProjectedAsListaViewModel() { }

        private void AtualizarGraficosContas(Action<IEnumerable<ContaMovimentacaoDto>> atualizarGraficosContasAction)
        {
            _atualizarGraficosContasAction = atualizarGraficosContasAction;
        }

        public Formulario Formulario { get; set; }

        /// <summary>
        /// Disposes the form and the summary, nulls them, then lets the base class finish cleanup.
        /// </summary>
        public override void Dispose()
        {
            Formulario?.Dispose();
            Resumo?.Dispose();

            Formulario = null;
            Resumo = null;

            base.Dispose();
        }
    }
}
