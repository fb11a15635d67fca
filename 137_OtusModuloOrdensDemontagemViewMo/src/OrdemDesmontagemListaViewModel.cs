/*
 * Drives a list screen of disassembly production orders. It builds on a multiple-selection
 * maintenance list base and adds commands to record a situation change, print, and open the report
 * view. Each remote call goes through _service.Canal with a module service contract. A loader is
 * shown first and hidden in the continuation, a fault is reported through ShowLastException, and
 * the result is handed back through ThreadPrincipal.Executar before Itens or printing are touched.
 * Navigation parameters received on entry decide whether items can be selected, may run an initial
 * search, and supply a callback used when a selection is returned.
 */
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Client.Environment;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Icones;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Notifications;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura;
using System.Threading.Tasks;
using Prism.Regions;
using System;
using System.Linq;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Pesquisas.PesquisaDefault;
using Otus.Infraestrutura.Views.Converters;
using Otus.Modulo.OrdensDemontagem.Reports;
using MelriRa.Infrastructure.Crosscutting.Right;
using System.Windows;
using System.Windows.Input;
using MelriRa.Application.Main.Dto.Industrias.Programacoes;
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace Otus.Modulo.OrdensDemontagem.ViewModels
{
    public class OrdemDesmontagemListaViewModel : ListaSelecaoMultiplaManutencaoBase<OrdemProducaoDesmontagemDto, OrdemDesmontagemViewModel, OrdemDesmontagem>
    {
        private readonly INotificacao _notificacao;
        private readonly IWService _service;
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;
        /// <summary>
        /// Set from navigation parameters and combined with the base rule in PodeSelecionar; true
        /// when the parameter is absent.
        /// </summary>
        private bool _podeSelecionar;
        /// <summary>
        /// Optional callback from navigation parameters; when it is null,
        /// ProcessarParametroRetornadoCustom skips it.
        /// </summary>
        private ISelecaoNavigateParameterCallBack _selecaoNavigateParameterCallBackWithService;
        /// <summary>
        /// Each command wraps a private method and pairs it with a predicate that decides whether
        /// the command can run.
        /// </summary>
        public OrdemDesmontagemListaViewModel()
        {
            AdicionarSituacaoCommand = new DelegateCommand<object>(async (obj) => await AdicionarSituacao(obj), PodeAdicionarSituacao);
            ImprimirCommand = new DelegateCommand(async () => await Imprimir(), PodeImprimir);
            VisualizarRelatorioCommand = new DelegateCommand(VisualizarRelatorio, PodeVisualizarRelatorio);
        }

        /// <summary>
        /// Converts the command parameter to a situation DTO and looks up the matching situation by
        /// code. It then asks for confirmation using that situation's command text. A Concluido
        /// situation routes to Desmontar, which opens the disassembly screen, instead of recording
        /// history; every other situation goes to AdicionarSituacaoHistorico. Any exception thrown
        /// here is shown in a confirmation dialog with its message.
        /// </summary>
        private async Task AdicionarSituacao(object obj)
        {
            try
            {
                var situacaoDto = obj.To<SituacaoMovimentacaoDto>();

                var situacao = SituacoesMovimentacao.ObterPorCodigo(situacaoDto.Codigo);

                // Any answer other than Yes cancels with nothing changed.
                if (DialogoFactory.MostrarDialogoSimNao($"Deseja {situacao.DescricaoComando.ToLower()} ordem de desmontagem?", false, 0, HorizontalAlignment.Center) != MessageBoxResult.Yes)
                    return;

                if (situacao.Is<Concluido>())
                {
                    await Desmontar();
                    return;
                }

                await AdicionarSituacaoHistorico(situacao);
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
            }
        }

        /// <summary>
        /// Prompts for a free-text observation, then sends a history entry for the selected order.
        /// The entry carries the situation code, the observation (empty when null) and the current
        /// user name. The service returns the updated order, which Posicionar uses to refresh the
        /// list row.
        /// </summary>
        private async Task AdicionarSituacaoHistorico(SituacaoMovimentacao situacao)
        {
            var observacao = string.Empty;

            // observacao is passed by ref so the dialog writes the typed text back into it;
            // whether the situation is Inutilizado is passed as one of the dialog's flags.
            DialogoFactory.MostrarDialogoEntradaString(ref observacao, "Observação", situacao.ObterDescricao(), new Pergunta(), false, false, situacao.Is<Inutilizado>(), null, false, true);

            LoaderProcessoService.MostrarLoader($"Adicionando situação {situacao.Descricao}...");

            var historicoOrdemProducao = new HistoricoIndustriaDto()
            {
                OrdemProducaoReferencia = Itens.Selecionado.Dto.Id,
                Situacao = new SituacaoMovimentacaoDto()
                {
                    Codigo = situacao.Codigo
                },
                Observacao = observacao.ToStringEmptyWhenNull(),
                NomeUsuario = DadosSistema.NomeUsuario,
            };

            await _service.Canal<IOrdemDesmontagemModuleService, Task<OrdemProducaoDesmontagemDto>>(service => service.AdicionarSituacaoAsync(historicoOrdemProducao))
                    .ContinueWith(task =>
                    {
                        LoaderProcessoService.EsconderLoader();

                        // On failure the loader is already hidden and the list is left as it was.
                        if (task.IsFaulted) { task.Exception.ShowLastException(); return; }

                        // The continuation may run off the UI thread, so list updates are sent
                        // back through ThreadPrincipal.
                        ThreadPrincipal.Executar(() =>
                        {
                            Posicionar(task.Result);
                        });
                    });
        }

        /// <summary>
        /// Shows a notification with the order number and the observation of its last history
        /// entry. It then moves the selection to the row with the same Id, replaces that row's data
        /// with the returned DTO, and re-evaluates PodeEditar.
        /// </summary>
        private void Posicionar(OrdemProducaoDesmontagemDto ordemProducaoDto)
        {
            _notificacao.MostrarNotificacao($"Ordem de desmontagem: {ordemProducaoDto.Numero} - {ordemProducaoDto.Historicos.LastOrDefault().Observacao}");
            Itens.Posicionar(x => x.Dto.Id.Equals(ordemProducaoDto.Id));
            Itens.Atualizar(ordemProducaoDto);
            PodeEditar();
        }

        /// <summary>
        /// Enabled only when the parameter is a SituacaoMovimentacaoDto, the type AdicionarSituacao
        /// converts it to.
        /// </summary>
        private bool PodeAdicionarSituacao(object obj) => obj is SituacaoMovimentacaoDto;

        /// <summary>
        /// Picks the report by the selected order's situation code. For code 22 it fetches report
        /// data and prints ImpressoOrdemProducao from both the list DTO and that data. For any
        /// other code it fetches the full order DTO and prints ImpressoOrdemDesmontagem.
        /// </summary>
        private async Task Imprimir()
        {
            if (Itens.Selecionado.Dto.Situacao.Codigo.Equals(22))
            {
                LoaderProcessoService.MostrarLoader("Processando...");

                await _service.Canal<IOrdemDesmontagemModuleService, Task<DesmontagemRelatorioDto>>(service => service.ObterDesmontagem(Itens.Selecionado.Dto.Id))
                    .ContinueWith(task =>
                    {
                        LoaderProcessoService.EsconderLoader();

                        if (task.IsFaulted) { task.Exception.ShowLastException(); return; }

                        ThreadPrincipal.Executar(() =>
                        {
                            _impressaoRelatorioService.ImprimirRelatorio(new ImpressoOrdemProducao(Itens.Selecionado.Dto, task.Result));
                        });
                    });
            }
            else
            {
                await ObterOrdemDesmontagemDto((ordemDesmontagemDto) => { _impressaoRelatorioService.ImprimirRelatorio(new ImpressoOrdemDesmontagem(ordemDesmontagemDto)); });
            }
        }

        /// <summary>
        /// Requires a list, the system flag for viewing technical sheets, a valid selection, and a
        /// situation code other than 12.
        /// </summary>
        private bool PodeImprimir() => Itens.IsNotNull() && DadosSistema.PermitirVisualizarFichaTecnica && Itens.SelecionadoValido && Itens.Selecionado.Dto.Situacao.Codigo != 12;

        /// <summary>
        /// Loads the full order and navigates to DesmontagemFichaView. It passes a
        /// DesmontagemViewModel built from that order, keyed by the type's name; the navigation
        /// result callback does nothing.
        /// </summary>
        private async Task Desmontar()
        {
            await ObterOrdemDesmontagemDto((ordemDesmontagemDto) =>
            {
                Navegar(
                    "DesmontagemFichaView",
                    (result) => { },
                    new NavigationParameters()
                    {
                        { typeof(DesmontagemViewModel).Name, new DesmontagemViewModel(ordemDesmontagemDto) }
                    }
                );
            });

        }

        /// <summary>
        /// Shared by Imprimir and Desmontar: fetches the full order for the selected Id and runs
        /// callback with it through ThreadPrincipal. When the call faults, callback is never
        /// invoked.
        /// </summary>
        private async Task ObterOrdemDesmontagemDto(Action<OrdemDeDesmontagemDto> callback)
        {
            LoaderProcessoService.MostrarLoader("Processando...");

            await _service.Canal<IOrdemDesmontagemModuleService, Task<OrdemDeDesmontagemDto>>(service => service.ObterOrdemDesmontagemDtoAsync(Itens.Selecionado.Dto.Id))
                .ContinueWith(task =>
                {
                    LoaderProcessoService.EsconderLoader();

                    if (task.IsFaulted) { task.Exception.ShowLastException(); return; }

                    ThreadPrincipal.Executar(() =>
                    {
                        callback(task.Result);
                    });
                });
        }

        public ICommand AdicionarSituacaoCommand { get; set; }

        public ICommand ImprimirCommand { get; set; }

        public ICommand VisualizarRelatorioCommand { get; set; }

        /// <summary>
        /// Maximizes the resolution before navigating to the report view. It passes the disassembly
        /// module identifier and a VoltarAction that restores the resolution.
        /// </summary>
        private void VisualizarRelatorio()
        {
            Resolucao.To<ResolucaoBase>().Maximizar();
            Navegar("RelatorioFichaView", (navigationResult) => { }, new NavigationParameters()
                {
                    { nameof(ItemModuloCreator), ItemModuloCreator.DesmontagemIndustria },
                    { nameof(DadosSistema.VoltarAction), new Action(() => Resolucao.To<ResolucaoBase>().Restaurar()) }
                });
        }

        /// <summary>
        /// Enabled only when the user holds the report-viewing permission for Industria.
        /// </summary>
        private bool PodeVisualizarRelatorio() => DadosSistema.VerificarPermissao<Industria, VisualizarRelatorio>();

        /// <summary>
        /// Reads entry parameters after the base class has processed them. A non-empty
        /// InformacaoPesquisa runs one search with that text, then clears the field so the text
        /// does not remain there.
        /// </summary>
        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);
            var podeSelecionar = navigationParameters[nameof(PodeSelecionar)];
            // Example: when the parameter is absent the lookup gives null, so the flag is true; a
            // boxed false gives false.
            _podeSelecionar = podeSelecionar.IsNull() || (bool)podeSelecionar;
            var informacaoPesquisa = navigationParameters["InformacaoPesquisa"] as string;
            if (!string.IsNullOrEmpty(informacaoPesquisa))
            {
                Pesquisa.Contexto.Informacao = informacaoPesquisa;
                Pesquisa.Contexto.PesquisarCommand.Execute((int)ListaPesquisa.Retornar);
                Pesquisa.Contexto.Informacao = string.Empty;
            }
            // The as cast leaves the field null when no callback, or an object of another type,
            // was passed.
            _selecaoNavigateParameterCallBackWithService = navigationParameters[nameof(ISelecaoNavigateParameterCallBack)] as ISelecaoNavigateParameterCallBack;
        }

        /// <summary>
        /// After the base handling, forwards the selected item's DTO and the service to the
        /// callback received on navigation.
        /// </summary>
        protected override void ProcessarParametroRetornadoCustom(OrdemProducaoDesmontagemDto dto)
        {
            base.ProcessarParametroRetornadoCustom(dto);
            _selecaoNavigateParameterCallBackWithService?.Executar<OrdemProducaoDesmontagemDto>(Itens.ObterDtoItemSelecionado(), _service);
        }

        /// <summary>
        /// Before editing, asks the scheduling service for a scheduling tied to the selected order.
        /// Any result that is not a ProgramacaoIndustriaDtoNull blocks editing with a message
        /// naming that scheduling and returns a completed task.
        /// </summary>
        protected override Task Editar()
        {
            ProgramacaoIndustriaDto ordemProducaoDto = _service.Canal<IProgramacaoIndustriaModuleService, Task<ProgramacaoIndustriaDto>>(service => service.ObterPorOrdemProducaoId(Itens.Selecionado.Dto.Id))
                .Result;

            if (ordemProducaoDto.IsNot<ProgramacaoIndustriaDtoNull>())
            {
                DialogoFactory.MostrarDialogoConfirma($"Ordem de desmontagem não pode ser editada, pois está vinculada com a programação {ordemProducaoDto.Descricao}.", false, HorizontalAlignment.Center);
                return Task.CompletedTask;
            }

            return base.Editar();
        }

        /// <summary>
        /// Editing is allowed only when the base rule allows it and the selected order's situation
        /// code equals 1.
        /// </summary>
        public override bool PodeEditar()
        {
            if (base.PodeEditar())
                return Itens.Selecionado.Dto.Situacao.Codigo.Equals(1);
            return false;
        }

        /// <summary>
        /// Selection needs both the base rule and the flag read from navigation parameters.
        /// </summary>
        protected override bool PodeSelecionar() => base.PodeSelecionar() && _podeSelecionar;
    }
}
