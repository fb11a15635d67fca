/*
 * Drives the movements detail screen: it queries movements for a date range, feeds them to the
 * chart and builds a text summary. ProjectedAsViewModel seeds the range with today, creates the
 * summary list and the chart form, then runs the first search, and PesquisarCommand repeats the
 * search. The chart form is given AtualizarGraficos, and the action passed back through it is
 * stored and invoked with each result. Search errors are shown in a dialog instead of propagating
 * to the caller.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service;
using Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosBase;
using Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosMovimentacoes;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Linq;
using Otus.Modulo.GestaoEmpresarial.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel
{
    public class GraficosMovimentacoesDetalheViewModel : ViewModelValidationBase, IViewModelGraficoGestaoEmpresarial
    {
        #region Atributos

        private readonly IWService _service;
        private readonly IExecutarProcessoService _executarProcessoService;
        /// <summary>
        /// Chart update action received through AtualizarGraficos. Pesquisar calls it with every
        /// successful result, so it has to be set before a search completes.
        /// </summary>
        private Action<IEnumerable<MovimentacaoGraficoDto>> _atualizarGraficosAction;

        #endregion

        #region Constructors

        public GraficosMovimentacoesDetalheViewModel(IWService service, IExecutarProcessoService executarProcessoService)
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
        /// Runs the query through AdicionarProcesso. The first delegate calls
        /// ObterMovimentacoesParaGraficos over the service channel and stores the result in the
        /// captured local; the second receives retorno and reads that local. The filter sends the
        /// fixed codes 100 and 99 for origin and situation, filters on DataVenda and uses the
        /// current DataHoraInicial and DataHoraFinal.
        /// </summary>
        private void Pesquisar()
        {
            IEnumerable<MovimentacaoGraficoDto> movimentacoes = null;
            _executarProcessoService.AdicionarProcesso(() =>
            {
                movimentacoes =
                    _service.Canal(
                        (IGestaoEmpresarialModuleService service) =>
                        service.ObterMovimentacoesParaGraficos(new PesquisaDto
                        {
                            Informacao = new PesquisaGestaoEmpresarialMovimentacaoDto
                            {
                                OrigemMovimentacao = new CodigoDescricaoDto { Codigo = 100 },
                                SituacaoMovimentacao = new CodigoDescricaoDto { Codigo = 99 },
                                FiltroDataHora = FiltroDataHoraMovimentacao.DataVenda,
                                DataHoraInicial = DataHoraInicial,
                                DataHoraFinal = DataHoraFinal
                            }
                        }));
            }, (retorno) =>
            {
                try
                {
                    // An Exception delivered as retorno is rethrown, so the same catch that
                    // handles chart or summary failures shows its message in a dialog.
                    var exception = retorno as Exception;
                    if (exception != null)
                        throw exception;

                    // The chart is updated before the summary, and both read the same result
                    // sequence.
                    _atualizarGraficosAction(movimentacoes);
                    AtualizarResumo(movimentacoes);
                }
                catch (Exception ex)
                {
                    DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
                }
            });
        }

        /// <summary>
        /// Rebuilds Resumo from scratch by clearing the list, then adding two currency totals and
        /// up to two counts, so Resumo must already exist.
        /// </summary>
        private void AtualizarResumo(IEnumerable<MovimentacaoGraficoDto> movimentacoes)
        {
            Resumo.Limpar();

            // Entries sum Total over items whose Tipo, cast to int, is 4 or 5 and whose Situacao
            // is 2. The c2 format gives a currency string with two decimals in the current
            // culture. For example, two such items of 100 and 50.5 give 150.50 in currency form,
            // and an empty result gives zero.
            var totalEntradas = movimentacoes.Where(m => ((int)m.Tipo == 4 || (int)m.Tipo == 5) && ((int)m.Situacao == 2 && (int)m.Situacao != 4)).Sum((m) => m.Total);
            Resumo.Adicionar(new PropriedadeInformacao("Total em entradas:", $"{totalEntradas:c2}"));

            // Exits use the same situation test over Tipo codes 6, 8, 9, 10, 11, 12 and 15.
            var totalSaidas = movimentacoes.Where(m => ((int)m.Tipo == 8 || (int)m.Tipo == 10 || (int)m.Tipo == 6 || (int)m.Tipo == 12 || (int)m.Tipo == 11 || (int)m.Tipo == 15 || (int)m.Tipo == 9) && ((int)m.Situacao == 2 && (int)m.Situacao != 4)).Sum((m) => m.Total);
            Resumo.Adicionar(new PropriedadeInformacao("Total em saídas:", $"{totalSaidas:c2}"));

            // Counts items of Tipo 1 with Situacao 1 or 3. The line is added only when the count
            // is non-zero, and the same holds for Tipo 2 below.
            var countDavs = movimentacoes.Count((m) => (int)m.Tipo == 1 && ((int)m.Situacao == 1 || (int)m.Situacao == 3));
            if (countDavs != 0)
                Resumo.Adicionar(new PropriedadeInformacao("Dav's:", countDavs.ToString()));

            var countDavOs = movimentacoes.Count((m) => (int)m.Tipo == 2 && ((int)m.Situacao == 1 || (int)m.Situacao == 3));
            if (countDavOs != 0)
                Resumo.Adicionar(new PropriedadeInformacao("Dav's OS:", countDavOs.ToString()));
        }

        /// <summary>
        /// The range starts at midnight today and ends now, so at 14:30 the first search covers
        /// 00:00 to 14:30 of the same day. Resumo and Formulario are assigned before Pesquisar
        /// because the search completion writes to Resumo and calls the action stored through
        /// AtualizarGraficos.
        /// </summary>
        public void ProjectedAsViewModel()
        {
            DataHoraInicial = DateTime.Now.Date;
            DataHoraFinal = DateTime.Now;
            Resumo = new Lista<PropriedadeInformacao>();
            Formulario = new GraficoEntradasSaidasFormulario(AtualizarGraficos);

            Pesquisar();
        }

        public void ProjectedAsListaViewModel()
        {
        }

        /// <summary>
        /// Callback handed to the chart form. It keeps the action it receives, replacing any
        /// earlier one, for Pesquisar to call.
        /// </summary>
        private void AtualizarGraficos(Action<IEnumerable<MovimentacaoGraficoDto>> atualizarGraficosAction)
        {
            _atualizarGraficosAction = atualizarGraficosAction;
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
