/*
 * Handles row selection, status-change navigation, NF-e transmission callbacks and follow-up work
 * after a movement changes, for a movement list. Selected rows are those in Itens.Data whose
 * Selecionado flag is set. Child views opened by navigation report back through callbacks, and a
 * true result marks Itens.Estado as an addition. ProcessarParametroRetornadoCustom passes the
 * chosen item to whichever selection callback is set. ProcessarMovimentacaoAlterada refreshes the
 * row and, for fiscal outputs in situation 2, prints, e-mails and shares before handling the
 * incoming NF-e.
 */
using MelriRa.Application.Main.Dto.Financeiro;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Proxy;
using MelriRa.Distributed.Wcf.Main.Proxy.Tools;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Store;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Resource.Properties;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Helper;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Utils;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Core.Base.ViewModels.LiquidarParcelas;
using Otus.Modulo.Movimentacoes.Base.ViewModels.AlterarSituacao;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Dashboard;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Devolvidas;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Devolvidas.ItemParcial;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Parcelamento;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public abstract partial class ListaMovimentacao<TViewModel, TService, TModulo, TOrigem> : ListaReferencia<MovimentacaoBaseDto, TViewModel, TService, TModulo>
        where TViewModel : ViewModelAtivoBase<MovimentacaoBaseDto>, IViewModelPrincipal, IViewModelSelecao, new()
        where TService : IMovimentacaoService<MovimentacaoBaseDto>
    {
        /// <summary>
        /// Falls back to an empty list when Itens or its Data is null, so callers can enumerate
        /// without null checks; the Where query is re-run on each enumeration.
        /// </summary>
        protected IEnumerable<TViewModel> MovimentacoesSelecionadas => Itens?.Data?.Where(x => x.Selecionado) ?? new List<TViewModel>();

        /// <summary>
        /// Both gates return PodeSelecionarItem; the mouse variant takes an object so it fits a
        /// command that receives a parameter.
        /// </summary>
        private bool PodeSelecionarItemUtilizandoOMouse(object obj) => PodeSelecionarItem;

        private bool PodeSelecionarItemUtilizandoBarraDeEspaco() => PodeSelecionarItem;

        #region Commands

        public ICommand SelecionarItemUtilizandoOMouseCommand { get; set; }

        public ICommand SelecionarItemUtilizandoBarraDeEspacoCommand { get; set; }

        public ICommand AdicionarSituacaoCommand { get; set; }

        public ICommand TransmitirNfeSelecionadasCommand { get; set; }

        public ICommand TransmitirNfeCommand { get; set; }

        public ICommand VisualizarMovimentacaoCommand { get; set; }

        public ICommand SepararArquivosCommand { get; set; }

        public ICommand AlterarSituacaoCommand { get; set; }

        #endregion Commands

        /// <summary>
        /// Callback for the status form: only a result equal to true marks the list state as an
        /// addition, and false or no result leaves it unchanged.
        /// </summary>
        private void AdicionarSituacao(NavigationResult result)
        {
            if (result.Result == true)
            {
                Itens.Estado.AlterarAdicao();
            }
        }

        private async Task EditarMovimentacaoStatus()
        {
            try
            {
                var navigationResult = new Action<NavigationResult>(AdicionarSituacao);
                var navigationParameters = new NavigationParameters();
                // The `as` cast below gives null when the selected dto is a MovimentacaoBaseDto
                // that is not a MovimentacaoDto, so the status view model then receives null.
                var itemSelecionado = await ObterDtoItemSelecionado();
                navigationParameters.Add("AlterarSituacaoViewModel", new AlterarSituacaoViewModel(itemSelecionado as MovimentacaoDto));
                Navegar("AlterarSituacaoFichaView", navigationResult, navigationParameters);
            }
            catch (Exception ex)
            {
                // Failures while loading the item or navigating are shown to the user here and are
                // not rethrown.
                HelperException.ShowLastException(ex);
            }
        }

        #region SelecionarItem

        private void TransmitirNFe(Task<MovimentacaoBaseDto> task)
        {
            // Hides the loader before transmitting, then runs the transmission on the main thread;
            // reading task.Result rethrows, wrapped in AggregateException, if the load task
            // faulted.
            LoaderProcessoService.EsconderLoader();
            ThreadPrincipal.Executar(async () =>
            {
                await TransmitirNFe(task.Result);
            });
        }

        /// <summary>
        /// Same steps as TransmitirNFe(Task): hide the loader, then transmit the single dto
        /// produced by the task.
        /// </summary>
        private void TransmitirNFeSelecionadas(Task<MovimentacaoBaseDto> task)
        {
            LoaderProcessoService.EsconderLoader();
            ThreadPrincipal.Executar(async () =>
            {
                await TransmitirNFe(task.Result);
            });
        }

        private void SepararArquivosCallBack(NavigationResult navigationResult)
        {
            // As with the status callback, only an explicit true result marks the list state as an
            // addition.
            if (navigationResult.Result == true)
            {
                Itens.Estado.AlterarAdicao();
            }
        }

        #endregion SelecionarItem

        /// <summary>
        /// A MovimentacaoDto callback takes precedence and returns early, so the list and service
        /// callbacks and the base call are skipped. Being async void, the caller continues without
        /// waiting for the awaits.
        /// </summary>
        protected override async void ProcessarParametroRetornadoCustom(MovimentacaoBaseDto dto)
        {
            if (HelperObject.IsNotNull(SelecaoListaNavigateParameterCallBackMovimentacaoDto))
            {
                var itemSelecionado = await ObterDtoItemSelecionado();
                var movimentacao = itemSelecionado as MovimentacaoDto;
                SelecaoListaNavigateParameterCallBackMovimentacaoDto.CallBack(movimentacao);
                return;
            }

            var listaDto = Itens.Data.Where(x => x.Selecionado).Select(x => x.Dto).ToListEmptyWhenNull();

            var selecaoListaNavigateParameterCallBackLista = SelecaoListaNavigateParameterCallBack;
            if (selecaoListaNavigateParameterCallBackLista != null)
            {
                var callBack = selecaoListaNavigateParameterCallBackLista.CallBack;
                // With three checked rows the callback gets those three dtos; with none checked it
                // gets a one-item list holding the current row's dto.
                var objetos = !listaDto.Any() ?
                                new List<MovimentacaoBaseDto> { Itens.ObterDtoItemSelecionado() } :
                                listaDto;
                callBack(objetos);
            }

            // This callback can run after the list callback; it receives the dto refreshed by
            // AtualizarDto together with _service.
            var selecaoNavigateParameterCallBackWithService = _selecaoNavigateParameterCallBackWithService;
            if (selecaoNavigateParameterCallBackWithService != null)
            {
                var resultado = await AtualizarDto(Itens.ObterDtoItemSelecionado());

                selecaoNavigateParameterCallBackWithService.Executar(resultado, _service);
            }

            base.ProcessarParametroRetornadoCustom(dto);
        }

        /// <summary>
        /// Updates the row first, so the list reflects the change even when no fiscal follow-up
        /// runs.
        /// </summary>
        private async void ProcessarMovimentacaoAlterada(MovimentacaoBaseDto dto)
        {
            Itens.Atualizar(dto);

            if (HelperObject.IsNotNull(dto))
            {
                // If Historicos is null or empty, the null-conditional chain yields null, the
                // comparison with false fails, and none of the printing, e-mail or sharing runs.
                if (dto?.Historicos?.LastOrDefault()?.Observacao?.Contains("Alteração manual de status") == false &&
                   dto.Situacao.Codigo == 2 &&
                   (dto.Tipo == TipoMovimentacao.SaidaNotaFiscal ||
                    dto.Tipo == TipoMovimentacao.DevolucaoSaidaNotaFiscal ||
                    (dto.Tipo == TipoMovimentacao.Servico && DadosSistema.ConfiguracaoDto.Saida.TransmitirNotaFiscalServico.Valor)))
                {
                    // Printing needs a configured DANFE printer whose name is not "Nenhuma".
                    if (HelperObject.IsNotNull(DadosSistema.ImpressoraNaoFiscalDanfeNfe) &&
                        DadosSistema.ImpressoraNaoFiscalDanfeNfe != "Nenhuma")
                    {
                        switch (dto.Tipo)
                        {
                            case TipoMovimentacao.SaidaNotaFiscal:
                            case TipoMovimentacao.DevolucaoSaidaNotaFiscal:
                                // Printing runs on a thread-pool task and is awaited, so e-mail
                                // and sharing start only after it finishes.
                                await Task.Factory.StartNew(() => ImprimirDocumentoFiscalEletronico(dto));
                                break;
                            case TipoMovimentacao.Servico:
                                await Task.Factory.StartNew(() =>
                                {
                                    ImprimirNotaFiscalServicoEletronica(dto);
                                });
                                break;
                        }
                    }

                    // E-mail is sent only when an SMTP server value is configured.
                    if (!HelperIEnumerable.IsEmpty(DadosSistema.ConfiguracaoDto.Auxiliar.ServidorSmtp.Valor))
                    {
                        await EnviarEmail();
                    }

                    if (DadosSistema.ConfiguracaoDto.Saida.SolicitarCompartilhamentoWhatsApp.Valor)
                    {
                        await CompartilharWhatsApp();
                    }
                }
            }
            // Runs for every dto, including null and those that failed the fiscal condition, and
            // is not awaited here.
            ProcessarNFeEntradaAsync(dto);
        }
    }
}
