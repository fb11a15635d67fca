/*
 * Drives the industry-quote list screen by extending ListaReferencia with quote-specific commands
 * for printing, generating production orders, changing a quote's situation and opening the report
 * view. Each server call goes through Service.Canal with a loader shown before the call and hidden
 * when the task ends. Faults are shown through HelperException or a dialog, and UI follow-up work
 * runs inside ThreadPrincipal.Executar. Most commands read Itens.Selecionado, so their CanExecute
 * checks require a valid selection first.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Infra = Otus.Infraestrutura;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using MelriRa.Application.Main.Dto.Industrias.Orcamentos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Crosscutting.VO;
using Icones = MelriRa.Infrastructure.Crosscutting.Icones;
using Prism.Regions;
using System.Linq;
using Otus.Modulo.OrcamentosIndustria.Reports;

namespace Otus.Modulo.OrcamentosIndustria.ViewModels
{
    public class OrcamentoIndustriaListaViewModel : ListaReferencia<
        OrcamentoIndustriaDto, OrcamentoIndustriaViewModel, IOrcamentoIndustriaModuleService, OrcamentoIndustria>
    {
        private readonly INotificacao _notificacao;
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;

        /// <summary>
        /// The two view names given to the base are the add and update forms opened by the
        /// inherited list actions.
        /// </summary>
        public OrcamentoIndustriaListaViewModel(
            Infra.Interfaces.ISessao sessao,
            IWService service,
            INotificacao notificacao,
            IImpressaoRelatorioService impressaoRelatorioService,
            IEntityFiltroOrcamentoIndustria<OrcamentoIndustriaDto, IOrcamentoIndustriaModuleService> pesquisa) :
            base(sessao, "OrcamentoIndustriaFichaAdicionarView", "OrcamentoIndustriaFichaAtualizarView", service, pesquisa)
        {
            _impressaoRelatorioService = impressaoRelatorioService;
            _notificacao = notificacao;
            GerarOrdemProducaoCommand = new DelegateCommand(GerarOrdemProducao, PodeGerarOrdemProducao);
            VisualizarRelatorioCommand = new DelegateCommand(VisualizarRelatorio, PodeVisualizarRelatorio);
            AdicionarSituacaoCommand = new DelegateCommand<object>(AdicionarSituacao);
            ImprimirCommand = new AsyncCommand(Imprimir, PodeImprimir);
        }

        /// <summary>
        /// Printing needs a loaded list, the system-wide technical-sheet permission and a valid
        /// selection.
        /// </summary>
        private bool PodeImprimir()
        {
            return HelperObject.IsNotNull(Itens) &&
                   Infra.Models.DadosSistema.PermitirVisualizarFichaTecnica &&
                   Itens.SelecionadoValido;
        }

        /// <summary>
        /// The quote is fetched again by Id rather than printed from the list DTO, so the report is
        /// built from the full server result.
        /// </summary>
        private async Task Imprimir()
        {
            Infra.Models.LoaderProcessoService.MostrarLoader("Processando...");

            await Service.Canal(x => x.ObterOrcamento(Itens.Selecionado.Dto.Id)).ContinueWith(task =>
            {
                // The loader is hidden before the fault check, so it closes on both success and
                // failure.
                Infra.Models.LoaderProcessoService.EsconderLoader();
                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception);
                    return;
                }
                // The report object is built and sent to the print service inside
                // ThreadPrincipal.Executar, like the other UI work in this class.
                ThreadPrincipal.Executar(() =>
                {
                    _impressaoRelatorioService.ImprimirRelatorio(new ImpressoOrçamentoEmCadeia(task.Result));
                });
            });
        }

        /// <summary>
        /// Two yes/no prompts gate the call: the first confirms generation for all items, and the
        /// second appears only when it applies.
        /// </summary>
        private void GerarOrdemProducao()
        {
            var orcamento = Itens.Selecionado;
            
            if (DialogoFactory.MostrarDialogoSimNao($"Deseja gerar a ordem de produção para todos os itens do orçamento número {orcamento.Numero}?") != MessageBoxResult.Yes)
                return;

            // Any makes this true as soon as at least one item's technical sheet has produced raw
            // material, so a quote with one such item out of five still triggers the second
            // prompt.
            var todosPossuemMateriaPrimaProduzida =
                orcamento.Dto.Itens.Any(x => x.FichaTecnica.PossuiMateriaPrimaProduzida);

            // The && short-circuits, so the second dialog is skipped when no item qualifies and
            // the flag stays false.
            var gerarOrdemProducaoMateriaPrimaProduzida = todosPossuemMateriaPrimaProduzida &&
                                                          DialogoFactory.MostrarDialogoSimNao(
                                                              "Gerar ordem de produção para as matérias-primas que precisam ser produzidas?") ==
                                                          MessageBoxResult.Yes;
            Infra.Models.LoaderProcessoService.MostrarLoader("Processando...");
            // The call goes to the production-order service contract instead of the quote service,
            // passing the quote Id and the raw-material flag.
            Service.Canal<IOrdemProducaoModuleService, Task<string>>(x => x.GerarOrdensProducaoAsync(orcamento.Dto.Id, gerarOrdemProducaoMateriaPrimaProduzida))
                .ContinueWith(task =>
                {
                    Infra.Models.LoaderProcessoService.EsconderLoader();
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                        return;
                    }
                    ThreadPrincipal.Executar(() =>
                    {
                        // After success the search text is set to the selected quote's number and
                        // the search is re-run with argument 1, so the list reloads around that
                        // quote.
                        Pesquisa.Contexto.Informacao = Itens.Selecionado.Numero.ToString();
                        Pesquisa.Contexto.PesquisarCommand.Execute(1);
                        DialogoFactory.MostrarDialogoConfirma("As ordens de produção foram geradas.");
                    });
                });
        }

        /// <summary>
        /// Generation requires a loaded list, a valid selection, a selected quote whose situation
        /// code resolves to Aprovado, and permission to add production orders.
        /// </summary>
        private bool PodeGerarOrdemProducao()
        {
            return HelperObject.IsNotNull(Itens) &&
                   Itens.SelecionadoValido &&
                   HelperObject.Is<Aprovado>(SituacoesMovimentacao.ObterPorCodigo(Itens.Selecionado.Dto.Situacao.Codigo)) &&
                   Infra.Models.DadosSistema.VerificarPermissao<MelriRa.Infrastructure.Crosscutting.Module.OrdemProducao, Adicionar>();
        }

        /// <summary>
        /// Exposed as a property so bindings can show or hide the action; it is refreshed only
        /// through the property-changed handler below.
        /// </summary>
        public bool GerarOrdemProducaoVisivel => PodeGerarOrdemProducao();

        /// <summary>
        /// Only changes to Selecionado raise the notification, so visibility follows the current
        /// row and ignores other property changes.
        /// </summary>
        protected override void SelecionadoOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if(!propertyChangedEventArgs.PropertyName.Equals("Selecionado"))
                return;
            RaisePropertyChanged(() => GerarOrdemProducaoVisivel);
        }

        /// <summary>
        /// Takes the chosen situation as an untyped command parameter; anything that is not a
        /// SituacaoMovimentacaoDto is silently ignored.
        /// </summary>
        protected virtual async void AdicionarSituacao(object obj)
        {
            try
            {
                var situacaoDto = obj as SituacaoMovimentacaoDto;
                if (HelperObject.IsNull(situacaoDto))
                    return;
                if (DialogoFactory.MostrarDialogoSimNao($"Tem certeza que deseja alterar a situação do orçamento para {situacaoDto.Descricao}?") != MessageBoxResult.Yes)
                    return;
                var situacao = SituacoesMovimentacao.ObterPorCodigo(situacaoDto.Codigo);
                // Approval does not call the situation service here; it opens a selection view
                // with the selected quote and hands AprovarOrcamento as the callback, which then
                // performs the approval.
                if (HelperObject.Is<Aprovado>(situacao))
                {
                    var parameter = new SelecaoCommandParameter<OrcamentoIndustriaDto>(
                        "RelacaoProdutoProduzidoAprovadoView", AprovarOrcamento,
                        true);
                    parameter.AdicionarParametro("OrcamentoIndustriaDto", Itens.ObterDtoItemSelecionado());
                    Navegar(parameter);
                    return;
                }
                // The cancellation flag is passed only to the observation dialog, so the prompt
                // can behave differently when the target is Cancelado.
                var isCancelamento = HelperObject.Is<Cancelado>(situacao);
                var observacao = string.Empty;
                DialogoFactory.MostrarDialogoEntradaString(ref observacao, "Observação", situacao.ObterDescricao(),
                    new Icones.Pergunta(), false, false, isCancelamento);
                
                Infra.Models.LoaderProcessoService.MostrarLoader($"Adicionando situação {situacaoDto.Descricao}...");

                var dto = await Service.Canal(service => service.AdicionarSituacaoAsync(new HistoricoOrcamentoIndustriaDto
                {
                    OrcamentoIndustriaReferencia = Itens.Selecionado.Dto.Id,
                    Situacao = situacaoDto,
                    Observacao = HelperString.ToStringEmptyWhenNull(observacao)
                }));

                PosicionarItemLista(dto);
            }
            catch (Exception ex)
            {
                // Any failure, including a faulted server call, is reduced to its message in a
                // confirmation dialog.
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
            finally
            {
                // Runs on every exit path, including the early returns before the loader was
                // shown.
                Infra.Models.LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Shows a notification with the quote number and the observation of its last history
        /// entry, then moves the list to the row with the same Id and replaces its data with the
        /// returned DTO.
        /// </summary>
        private void PosicionarItemLista(OrcamentoIndustriaDto orcamentoIndustriaDto)
        {
            _notificacao.MostrarNotificacao(
                $"Orçamento: {orcamentoIndustriaDto.Numero} - {orcamentoIndustriaDto.Historicos.LastOrDefault().Observacao}");
            Itens.Posicionar(x => x.Dto.Id.Equals(orcamentoIndustriaDto.Id));
            Itens.Atualizar(orcamentoIndustriaDto);
        }

        /// <summary>
        /// Called from the selection view opened in AdicionarSituacao with the DTO it returns; on
        /// success the approved quote replaces the list row.
        /// </summary>
        private async void AprovarOrcamento(OrcamentoIndustriaDto dto)
        {
            Infra.Models.LoaderProcessoService.MostrarLoader($"Aprovando orçamento {dto.Numero}...");
            await Service.Canal(service => service.AprovarAsync(dto)).ContinueWith(task =>
            {
                Infra.Models.LoaderProcessoService.EsconderLoader();
                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception);
                    return;
                }
                ThreadPrincipal.Executar(() =>
                {
                    PosicionarItemLista(task.Result);
                });
            });
        }

        /// <summary>
        /// Editing is limited to quotes whose situation resolves to Aguardando, on top of the base
        /// rules.
        /// </summary>
        public override bool PodeEditar() =>
            base.PodeEditar() &&
            Itens.SelecionadoValido &&
            HelperObject.Is<Aguardando>(SituacoesMovimentacao.ObterPorCodigo(Itens.Selecionado.Dto.Situacao.Codigo));

        public ICommand GerarOrdemProducaoCommand { get; set; }
        public ICommand ImprimirCommand { get; set; }
        public ICommand VisualizarRelatorioCommand { get; set; }
        public ICommand AdicionarSituacaoCommand { get; set; }

        /// <summary>
        /// The window is maximized before navigating, and the VoltarAction passed along restores it
        /// when the report view goes back.
        /// </summary>
        private void VisualizarRelatorio()
        {
            HelperObject.To<Infra.ViewModels.ResolucaoBase>(Resolucao).Maximizar();
            var parameters = new NavigationParameters();
            parameters.Add("ItemModuloCreator", 104);
            parameters.Add("VoltarAction", new Action(() =>
            {
                HelperObject.To<Infra.ViewModels.ResolucaoBase>(Resolucao).Restaurar();
            }));
            Navegar("RelatorioFichaView", navigationResult =>
            {
                
            }, parameters);
        }

        /// <summary>
        /// Only the report-view permission for Industria is checked; selection is not required.
        /// </summary>
        private bool PodeVisualizarRelatorio()
        {
            return Infra.Models.DadosSistema.VerificarPermissao<Industria, VisualizarRelatorio>();
        }
    }
}
