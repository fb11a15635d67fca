/*
 * Drives the list screen for incoming stock movements (purchase orders, purchase invoices and
 * inbound electronic invoices). It builds on ListaMovimentacao and adds commands for creating,
 * duplicating, printing, transmitting, querying, sharing and importing these documents. Each
 * command pairs an action with a Pode* predicate that reads the current selection in Itens or the
 * multi-selection in MovimentacoesSelecionadas, along with session permissions and user roles. The
 * *Visivel properties reuse those predicates, and SelecionadoOnPropertyChanged re-raises them
 * whenever the selection changes. Navigation parameters can pre-run a filtered search, and the XML
 * import flow keeps one event subscription alive until the product–supplier mapping screen reports
 * back.
 */
namespace Otus.Modulo.Movimentacoes.Entradas.ViewModels
{
    #region Usings

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;
    using MelriRa.Application.Main.Dto;
    using MelriRa.Application.Main.Dto.Movimentacoes;
    using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
    using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.ConsultaSituacaoLoteNotaFiscal;
    using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
    using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.A01;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Event;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
    using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
    using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
    using MelriRa.Infrastructure.Crosscutting.Module;
    using MelriRa.Infrastructure.Crosscutting.Modulo;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
    using MelriRa.Infrastructure.Crosscutting.Report;
    using MelriRa.Infrastructure.Crosscutting.Report.Models;
    using MelriRa.Infrastructure.Crosscutting.Right;
    using MelriRa.Infrastructure.Crosscutting.Service;
    using DevExpress.Mvvm;
    using DevExpress.Xpf.Core;
    using DevExpress.XtraPrinting;
    using DevExpress.XtraReports.UI;
    using Microsoft.Win32;
    using Otus.Infraestrutura.Events;
    using Otus.Infraestrutura.Interfaces;
    using Otus.Infraestrutura.Models;
    using Otus.Infraestrutura.Models.Icones;
    using Otus.Infraestrutura.Reports;
    using Otus.Infraestrutura.Services;
    using Otus.Infraestrutura.ViewModels;
    using Otus.Infraestrutura.ViewModels.Options;
    using Otus.Modulo.Movimentacoes.Base.ViewModels;
    using Otus.Modulo.Movimentacoes.Entradas.ViewModels.NotaFiscalCompra;
    using Otus.Modulo.Movimentacoes.Entradas.ViewModels.NotaFiscalEletronicaEntrada;
    using Otus.Modulo.Movimentacoes.Entradas.ViewModels.PedidoDeCompra;
    using Otus.Modulo.Movimentacoes.Entradas.Views.NotaFiscalCompra;
    using Otus.Modulo.Movimentacoes.Entradas.Views.NotaFiscalEletronicaEntrada;
    using Otus.Modulo.Movimentacoes.Entradas.Views.PedidoDeCompra;
    using Otus.Modulo.Movimentacoes.Reports.Decomposicao;
    using Otus.Modulo.Movimentacoes.Reports.PedidoCompra;
    using Prism.Regions;
    using Action = System.Action;

    #endregion
    public class MovimentacaoEntradaListaViewModel : ListaMovimentacao<MovimentacaoListaItemViewModel, IMovimentacaoEntradaModuleService, MovimentacaoEntrada, IOrigemEntrada>
    {
        #region Propriedades

        /// <summary>
        /// Sends reports (decomposition, packing list, purchase order, conference sheet) to the
        /// non-fiscal printer. The same instance is also passed to the base constructor.
        /// </summary>
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;
        /// <summary>
        /// Source of GravouRelacaoProdutoFornecedorEvent, which the XML import flow subscribes to.
        /// </summary>
        private readonly IEventPublisher _eventPublisher;
        /// <summary>
        /// Runs the blocking server call that turns an imported XML file into a movement DTO.
        /// </summary>
        private readonly IExecutarProcessoService _executarProcessoService;
        /// <summary>
        /// Subscription to GravouRelacaoProdutoFornecedorEvent. It is non-null only while an import
        /// is waiting for the mapping screen. It is replaced on each new import, cleared on the
        /// first event, and disposed in Dispose.
        /// </summary>
        private IDisposable _gravouRelacaoProdutoFornecedorDisposable;
        /// <summary>
        /// Callback received through the "VoltarAction" navigation parameter and invoked by
        /// FecharView so the caller can undo its own changes.
        /// </summary>
        private Action _voltarAction;

        #endregion

        #region Construtores

        /// <summary>
        /// Wires every command to its action and its Pode* predicate. Operations that await the
        /// server or a report use AsyncCommand, and the rest use DelegateCommand.
        /// EnviarEmailCommand and CompartilharWhatsAppCommand share one predicate, so they are
        /// enabled together.
        /// </summary>
        public MovimentacaoEntradaListaViewModel(ISessao sessao, IWService service, IEntityFiltroMovimentacao<MovimentacaoBaseDto, IMovimentacaoEntradaModuleService, IOrigemEntrada> filtroMovimentacao,
            IEntityFiltroAvancadoMovimentacao<MovimentacaoBaseDto, IMovimentacaoEntradaModuleService, IOrigemEntrada> filtroAvancado, INotificacao notificacao, IEventPublisher eventPublisher,
            IExecutarProcessoService executarProcessoService, IBoletoProxyService boletoProxyService, IArquivoAuxiliarService arquivoAuxiliarService, IConfiguracaoClientService configuracaoClientService,
            IImpressoraNaoFiscalService impressoraNaoFiscalService)
            : base(sessao, service, filtroMovimentacao, filtroAvancado, notificacao, boletoProxyService, arquivoAuxiliarService, configuracaoClientService, impressoraNaoFiscalService)
        {
            _service = service;
            _eventPublisher = eventPublisher;
            _executarProcessoService = executarProcessoService;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;

            AdicionarPedidoCompraCommand = new DelegateCommand(AdicionarPedidoCompra, PodeAdicionarPedidoCompra);
            ImportarNfeCommand = new DelegateCommand(ImportarNfe, PodeImportarNfe);
            AdicionarNotaCompraCommand = new DelegateCommand(AdicionarCompra, PodeAdicionarCompra);
            AdicionarNotaFiscalCommand = new DelegateCommand(AdicionarNotaFiscalEletronicaEntrada, PodeAdicionarNotaFiscalEletronicaEntrada);
            ImprimirCommand = new AsyncCommand(Imprimir, PodeImprimir);
            EnviarEmailCommand = new AsyncCommand(EnviarEmail, PodeEnviarEmailCompartilharWhatsApp);
            AdicionarCartaCorrecaoCommand = new AsyncCommand(AdicionarCartaCorrecao, PodeAdicionarCartaCorrecao);
            ImprimirEtiquetaCommand = new DelegateCommand(ImprimirEtiqueta, PodeImprimirEtiqueta);
            VisualizarRelatorioCommand = new DelegateCommand(Visualizar, PodeVisualizar);
            ImprimirRomaneioCommand = new AsyncCommand(ImprimirRomaneio, PodeImprimirRomaneio);
            ConsultarSituacaoCommand = new AsyncCommand(ConsultarSituacao, PodeConsultarSituacao);
            ImprimirPreviewDocumentoFiscalEletronicoCommand = new AsyncCommand(ImprimirPreviewDocumentoFiscalEletronico, PodeImprimirPreviewDocumentoFiscalEletronico);
            RecriarXmlCommand = new DelegateCommand(RecriarXml, PodeRecriarXml);
            DuplicarMovimentacaoCommand = new DelegateCommand(DuplicarMovimentacao, PodeDuplicarMovimentacao);
            AbrirTelaFormacaoPrecoVendaCommand = new DelegateCommand(AbrirTelaFormacaoPrecoVenda, PodeAbrirTelaFormacaoPrecoVenda);
            ImprimirDecomposicaoCommand = new AsyncCommand(ImprimirDecomposicao, PodeImprimirDecomposicao);
            CompartilharWhatsAppCommand = new AsyncCommand(CompartilharWhatsApp, PodeEnviarEmailCompartilharWhatsApp);
            ImprimirPedidoCompraConferenciaEntradaCommand = new AsyncCommand(ImprimirPedidoCompraConferenciaEntrada, PodeImprimirPedidoCompraConferenciaEntrada);
        }
        #endregion

        #region Propriedades Sobrescrita

        /// <summary>
        /// A movement can be opened only when the session holds the view-details right for incoming
        /// movements and the list has a valid selection.
        /// </summary>
        protected override bool PodeVisualizarMovimentacao()
        {
            return Sessao.VerificarPermissao<MovimentacaoEntrada, VisualizarDetalhesDaMovimentacaoNoGestaoEmpresarial>() && Itens != null && Itens.SelecionadoValido;
        }

        /// <summary>
        /// The *Visivel properties are computed getters with no backing field, so bindings would
        /// never refresh them on their own. This handler pushes notifications for the properties
        /// listed here on every selection change.
        /// </summary>
        protected override void SelecionadoOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Other property changes on the list are ignored, so only a selection change triggers
            // the burst of notifications below.
            if (!propertyChangedEventArgs.PropertyName.Equals("Selecionado"))
                return;

            RaisePropertyChanged(() => ImprimirNotaPromissoriaVisivel);
            RaisePropertyChanged(() => ImprimirDuplicataVisivel);
            RaisePropertyChanged(() => ConsultarSituacaoVisivel);
            RaisePropertyChanged(() => EnviarEmailVisivel);
            RaisePropertyChanged(() => ImprimirCarneVisivel);
            RaisePropertyChanged(() => AdicionarCartaCorrecaoVisivel);
            RaisePropertyChanged(() => TransmitirNfeVisivel);
            RaisePropertyChanged(() => FaturarDocumentoAuxiliarVisivel);
            RaisePropertyChanged(() => MesclarDocumentoAuxiliarOrdemServicoVisivel);
            RaisePropertyChanged(() => ExibirAcoesItemLista);
            RaisePropertyChanged(() => ExibirOpcaoMaisNasAcoesItemLista);
            RaisePropertyChanged(() => ImprimirPreviewDocumentoFiscalEletronicoVisivel);
            RaisePropertyChanged(() => CancelarPorSubstituicaoVisivel);
            RaisePropertyChanged(() => RecriarXmlVisivel);
            RaisePropertyChanged(() => DuplicarMovimentacaoVisivel);
            RaisePropertyChanged(() => AbrirTelaFormacaoPrecoVendaVisivel);
            RaisePropertyChanged(() => ImprimirDecomposicaoVisivel);
            RaisePropertyChanged(() => ImprimirEtiquetaVisivel);
            RaisePropertyChanged(() => SepararArquivosVisivel);
            RaisePropertyChanged(() => CompartilharWhatsAppVisivel);
            RaisePropertyChanged(() => PararNotificacaoVisivel);
            RaisePropertyChanged(() => AbrirApoioEstrategicoVendaVisivel);
            RaisePropertyChanged(() => ImprimirItensDevolvidosVisivel);
            RaisePropertyChanged(() => GerarFaturaFiscalVisivel);
        }

        /// <summary>
        /// Incoming movements have no file-splitting step, so the base hook completes immediately.
        /// </summary>
        protected override Task SepararArquivos()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Reads optional parameters from the navigating screen. Each recognised search key runs a
        /// pre-filtered search, and the stored back action is used later by FecharView.
        /// </summary>
        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);

            // When a caller passes a selection callback, the list is being used as a picker, and
            // the multi-select checkboxes are collapsed.
            _selecaoNavigateParameterCallBackWithService = navigationParameters["ISelecaoNavigateParameterCallBack"] as ISelecaoNavigateParameterCallBack;
            CheckBoxVisibility = (_selecaoNavigateParameterCallBackWithService).IsNull() ? Visibility.Visible : Visibility.Collapsed;

            var informacaoPesquisaNfesConferencia = navigationParameters["PesquisarNfesConferencia"] as string;

            if (informacaoPesquisaNfesConferencia != null)
            {
                // Origin 11, situation 1 filter for NFe conference searches. The numbers are
                // passed straight into PesquisarOnParametroInformado.
                PesquisarOnParametroInformado(11, 1, informacaoPesquisaNfesConferencia);
            }

            var informacaoPesquisaNotasCompraConferencia = navigationParameters["PesquisarNotaCompraConferencia"] as string;

            if (informacaoPesquisaNotasCompraConferencia != null)
            {
                PesquisarOnParametroInformado(10, 1, informacaoPesquisaNotasCompraConferencia);
            }

            // When opened from the daily routine management screen, the window size saved earlier
            // is restored.
            if ((navigationParameters["Titulo"] as string).Contains("Gerenciamento de rotina diária"))
                Resolucao?.To<ResolucaoBase>()?.Restaurar();

            var informacaoPesquisaPedidosCompra = navigationParameters["InformacaoPesquisaPedidoCompra"] as string;

            if (informacaoPesquisaPedidosCompra != null)
            {
                // Purchase order searches use origin 9 with situation 99 rather than situation 1.
                PesquisarOnParametroInformado(9, 99, informacaoPesquisaPedidosCompra);
            }

            // Stored even when absent, so a null value clears any back action from an earlier
            // navigation.
            _voltarAction = navigationParameters["VoltarAction"] as Action;
        }

        /// <summary>
        /// Runs a one-off search with the given origin and situation codes. For example, (10, 1,
        /// text) selects situation 1 and origin 10, sets the text, searches page 1, then clears the
        /// context and parks the filters on situation 99 and origin 98.
        /// </summary>
        private void PesquisarOnParametroInformado(int codigoOrigem, int codigoSituacao, string informacaoPesquisa)
        {
            // A hard cast is used here, so a context of another type throws rather than returning
            // null. The null-conditional calls below only cover a null context.
            var filtroMovimentacaoEntrada = (EntityFiltroMovimentacao<MovimentacaoBaseDto, IMovimentacaoEntradaModuleService, IOrigemEntrada>)Pesquisa.Contexto;

            Pesquisa.Contexto.Informacao = informacaoPesquisa;

            filtroMovimentacaoEntrada?.OpcoesSituacao.Posicionar(x => x.Codigo == codigoSituacao);

            filtroMovimentacaoEntrada?.OpcoesOrigem.Posicionar(x => x.Codigo == codigoOrigem);

            // The search must run before Limpar and before the filters are reset, so it uses the
            // requested values. The reset afterwards keeps them from sticking for the user's next
            // manual search.
            Pesquisa.Contexto.PesquisarCommand.Execute(1);
            Pesquisa.Contexto.Limpar();

            filtroMovimentacaoEntrada?.OpcoesSituacao.Posicionar(x => x.Codigo == 99);
            filtroMovimentacaoEntrada?.OpcoesOrigem.Posicionar(x => x.Codigo == 98);
        }

        /// <summary>
        /// Shows the failure to the user and then rethrows, so callers such as ConsultarSituacao
        /// still stop on error.
        /// </summary>
        protected override async Task<MovimentacaoBaseDto> ObterDtoItemSelecionado()
        {
            try
            {
                return await ObterItemSelecionadoAtualizado();
            }
            catch (Exception exception)
            {
                HelperException.ShowLastException(exception);
                throw;
            }
        }

        /// <summary>
        /// Runs after a situation change. For a purchase invoice (ManifestacaoDestinatario), code 4
        /// offers to edit the movement as a new copy, and code 2 opens the sale price formation
        /// screen. A null situation does nothing.
        /// </summary>
        protected override async void DormirAsyncRecuperarFoco(SituacaoMovimentacao situacao = null)
        {
            if (situacao.IsNull())
                return;

            // Starts as None, so the edit branch below runs only after an explicit Yes from the
            // dialog.
            var yesOrNoo = MessageBoxResult.None;

            if (situacao.Codigo == 4
                && Itens.Selecionado.Dto.Tipo == TipoMovimentacao.ManifestacaoDestinatario)
            {
                yesOrNoo = DialogoFactory.MostrarDialogoSimNao("Deseja editar a movimentação cancelada?");
            }

            if (yesOrNoo == MessageBoxResult.Yes)
            {
                // Fetches a fresh copy from the server because the list row may be stale after the
                // situation change.
                var movimentacaoDto = await ObterItemSelecionadoAtualizado();
                EditarMovimentacaoCancelada(movimentacaoDto);
            }

            if (situacao.Codigo == 2
                && Itens.Selecionado.Dto.Tipo == TipoMovimentacao.ManifestacaoDestinatario)
            {
                var dtoSelecionado = Itens.ObterDtoItemSelecionado();
                NavegarParaFormacaoPrecoVenda(dtoSelecionado);
            }
        }

        /// <summary>
        /// The role check is repeated here because DormirAsyncRecuperarFoco calls this method
        /// directly, bypassing PodeAbrirTelaFormacaoPrecoVenda.
        /// </summary>
        private async void NavegarParaFormacaoPrecoVenda(MovimentacaoBaseDto dtoSelecionado)
        {
            if (!DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria)))
                return;

            // Asks the purchase service for the price formation items of the selected movement's
            // Id, then passes them on as the "dto" navigation parameter.
            var dto = await _service.Canal<ICompraModuleService, Task<FormacaoPrecovendaDto>>(service => service.ObterItensFormacaoPrecoVendaAsync(dtoSelecionado.Id));

            var navigationParameters = new NavigationParameters
            {
                { "ID", Guid.NewGuid().ToString() },
                { "dto", dto }
            };

            NavigationService.Region.RequestNavigate(nameof(CompraFormacaoPrecoVendaView), result => { }, navigationParameters);
        }

        /// <summary>
        /// Turns a movement into a new unsaved one by clearing its history, situation and Id. It
        /// then opens the purchase invoice add form, so saving creates a new record. Other movement
        /// types are ignored.
        /// </summary>
        private void EditarMovimentacaoCancelada(MovimentacaoDto movimentacaoDto)
        {
            if (movimentacaoDto.Tipo != TipoMovimentacao.ManifestacaoDestinatario)
                return;

            movimentacaoDto.LimparHistorico();
            movimentacaoDto.LimparSituacao();
            movimentacaoDto.LimparId();

            NavegarFicha("NotaFiscalCompraFichaAdicionarView", typeof(NotaFiscalCompraViewModel), movimentacaoDto);
        }

        public bool TransmitirNfeVisivel => PodeTransmitirNfe();

        /// <summary>
        /// Single transmission needs no checkbox selection, a selected inbound NFe whose situation
        /// implements IPendente, and the right to maintain inbound NFe.
        /// </summary>
        protected override bool PodeTransmitirNfe()
        {
            return !MovimentacoesSelecionadas.Any() && Itens.IsNotNull() && Itens.SelecionadoValido && Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaFiscalEletronica &&
                (SituacoesMovimentacao.ObterPorCodigo(Itens.Selecionado.Dto.Situacao.Codigo).Is<IPendente>() && PodeManterNotaFiscalEletronicaEntrada());
        }

        /// <summary>
        /// Transmits the selected NFe after confirmation. A fault mentioning "Duplicidade" lets the
        /// user type the correct access key and then runs a situation query. Any other fault is
        /// shown as a message.
        /// </summary>
        protected override async Task TransmitirNfe()
        {
            var confirmacao = DialogoFactory.MostrarDialogoSimNao("Tem certeza que deseja transmitir a Nota Fiscal Eletrônica selecionada?");

            if (confirmacao != MessageBoxResult.Yes)
                return;

            try
            {
                LoaderProcessoService.MostrarLoader("Transmitindo...");
                // The single selected DTO is wrapped in a list so the batch transmission path in
                // the base class can be reused.
                await TransmitirNfe<INotaFiscalEletronicaEntradaModuleService>(
                    new List<MovimentacaoBaseDto>
                    {
                        Itens.Selecionado.Dto
                    });

                ProcessarParametroInformadoDto(Itens.Selecionado.Dto);
            }

            catch (FaultException fEx)
            {
                if (!fEx.Message.Contains("Duplicidade"))
                {
                    DialogoFactory.MostrarDialogoConfirma(fEx.Message);
                    return;
                }

                // Filled by reference from the input dialog. An empty answer keeps the DTO's
                // current key, and the query still runs.
                var chaveAcesso = string.Empty;

                if (DialogoFactory.MostrarDialogoEntradaString(ref chaveAcesso, "Informe a chave de acesso correta", fEx.Message, new DuvidaSugestao()) != MessageBoxResult.OK)
                {
                    HelperException.ShowLastException(fEx);
                    return;
                }

                if (!string.IsNullOrEmpty(chaveAcesso))
                {
                    Itens.Selecionado.Dto.ChaveAcesso = chaveAcesso;
                }

                // ConsultarSituacao shows and hides its own loader. The finally below hides it
                // again once this method ends.
                await ConsultarSituacao();
            }

            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }

            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Situation queries are available for any selected inbound NFe, whatever its situation.
        /// </summary>
        private bool PodeConsultarSituacao()
        {
            return Itens != null && Itens.SelecionadoValido && Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaFiscalEletronica;
        }

        /// <summary>
        /// Queries the NFe situation. A fault containing "Retorno da Consulta Situação:" offers to
        /// reopen the NFe as a new add form with fresh numbering. Any other fault refreshes the
        /// list row from the server before showing the message.
        /// </summary>
        public override async Task ConsultarSituacao()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Consultando situação...");
                await ConsultarSituacao<INotaFiscalEletronicaEntradaModuleService>(Itens.Selecionado.Dto);
            }
            catch (FaultException ex)
            {
                if (ex.Message.Contains("Retorno da Consulta Situação:"))
                {
                    if (Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaFiscalEletronica)
                    {
                        var confirmacao = DialogoFactory.MostrarDialogoSimNao($"{ex.Message}. Deseja editar a movimentação e gerar nova numeração?");

                        if (confirmacao == MessageBoxResult.No)
                            return;

                        var movimentacaoDto = await ObterDtoItemSelecionado();
                        // movimentacaoDto.Limpar() prepares the copy for the add form, whose view
                        // model type comes from the selected item.
                        NavegarFicha(typeof(NotaFiscalEletronicaEntradaFichaAdicionarView).Name, Itens.Selecionado.ViewModel.ObterTipoViewModelPrincipal(), movimentacaoDto.Limpar());
                    }

                    else
                    {
                        HelperException.ShowLastException(ex);
                    }
                }

                else
                {
                    var movimentacaoDto = await ObterDtoItemSelecionado();
                    // The row is updated before the dialog appears so the user sees the server's
                    // current state behind the message.
                    Itens.Atualizar(movimentacaoDto);
                    DialogoFactory.MostrarDialogoConfirma(ex.Message);
                }
            }

            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }

            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Asks the NFe service to rebuild the XML files for the selected inbound NFe. The success
        /// message appears once the call returns without throwing.
        /// </summary>
        private void RecriarXml()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Recriando XML...");

                if (Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaFiscalEletronica)
                {
                    RecriarXml<INotaFiscalEletronicaEntradaModuleService>(Itens.Selecionado.Dto);
                }

                DialogoFactory.MostrarDialogoConfirma("XMLs recriados com sucesso.");
            }

            catch (FaultException fex)
            {
                HelperException.ShowLastException(fex);
            }

            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }

            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Rebuilding is refused for situation code 4 and otherwise allowed only for NFe. For
        /// example, an NFe in code 2 returns true, while a purchase order returns false.
        /// </summary>
        private bool PodeRecriarXml()
        {
            if (Itens.IsNotNull() && Itens.SelecionadoValido)
            {
                if (Itens.Selecionado.Dto.Situacao.Codigo.Equals(4))
                    return false;

                else
                    return Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaFiscalEletronica;
            }

            return false;
        }

        /// <summary>
        /// Opens an add form pre-filled from the selected movement, choosing the view model and
        /// view by movement type. Purchase orders pass false as the last argument to Duplicar, and
        /// the other two types pass true. Any other type does nothing.
        /// </summary>
        private void DuplicarMovimentacao()
        {
            switch (Itens.Selecionado.Dto.Tipo)
            {
                case TipoMovimentacao.PedidoDeCompra:
                    Duplicar<PedidoCompraViewModel, IMovimentacaoEntradaModuleService>(nameof(PedidoCompraFichaAdicionarView), TipoMovimentacao.PedidoDeCompra, false);
                    break;
                case TipoMovimentacao.NotaFiscalEletronica:
                    Duplicar<NotaFiscalEletronicaEntradaViewModel, IMovimentacaoEntradaModuleService>(nameof(NotaFiscalEletronicaEntradaFichaAdicionarView), TipoMovimentacao.NotaFiscalEletronica, true);
                    break;
                case TipoMovimentacao.ManifestacaoDestinatario:
                    Duplicar<NotaFiscalCompraViewModel, IMovimentacaoEntradaModuleService>(nameof(NotaFiscalCompraFichaAdicionarView), TipoMovimentacao.ManifestacaoDestinatario, true);
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, each type is checked against its own add
        /// predicate. For example, a purchase order can be duplicated only when
        /// PodeAdicionarPedidoCompra holds.
        /// </summary>
        private bool PodeDuplicarMovimentacao()
        {
            if (Itens.IsNotNull() && Itens.SelecionadoValido)
            {
                return Itens.Selecionado.Dto.Tipo == TipoMovimentacao.PedidoDeCompra && PodeAdicionarPedidoCompra()
                       || Itens.Selecionado.Dto.Tipo == TipoMovimentacao.ManifestacaoDestinatario && PodeAdicionarCompra()
                       || Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaFiscalEletronica && PodeAdicionarNotaFiscalEletronicaEntrada();
            }

            return false;
        }

        public bool DuplicarMovimentacaoVisivel => PodeDuplicarMovimentacao();

        private void AbrirTelaFormacaoPrecoVenda()
        {
            NavegarParaFormacaoPrecoVenda(Itens.ObterDtoItemSelecionado());
        }

        /// <summary>
        /// Shown only for a purchase invoice in situation Concluido, when the user may add
        /// purchases and holds one of the three manager/administrator roles.
        /// </summary>
        private bool PodeAbrirTelaFormacaoPrecoVenda()
        {
            return Itens.IsNotNull() && Itens.SelecionadoValido && Itens.Selecionado.Dto.Tipo == TipoMovimentacao.ManifestacaoDestinatario
                   && Itens.Selecionado.ViewModel.Situacao.Is<Concluido>() && PodeAdicionarCompra()
                   && DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria));
        }

        /// <summary>
        /// Prints the decomposition report built from a freshly fetched DTO. The loader stays up
        /// during both the fetch and the print, and any error is shown instead of rethrown.
        /// </summary>
        private async Task ImprimirDecomposicao()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo...");
                var movimentacaoDto = await ObterItemSelecionadoAtualizado();
                var relatorio = new RelatorioDecomposicaoEntrada(movimentacaoDto);
                _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalOutrosImpressos(relatorio);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }

            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Decomposition printing needs a purchase invoice or NFe flagged TemDecomposicao and a
        /// manager/administrator role. Every other case returns false.
        /// </summary>
        private bool PodeImprimirDecomposicao()
        {
            if (Itens.IsNotNull() && Itens.SelecionadoValido)
            {
                if (Itens.Selecionado.Dto.Tipo == TipoMovimentacao.ManifestacaoDestinatario
                    || Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaFiscalEletronica)
                {
                    return Itens.Selecionado.Dto.TemDecomposicao
                           && DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria));
                }
            }

            return false;
        }

        private bool PodeImprimirPreviewDocumentoFiscalEletronico()
        {
            return Itens.IsNotNull() && Itens.SelecionadoValido && Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaFiscalEletronica;
        }

        #region Métodos e propriedades de transmissão em lote de NFe

        /// <summary>
        /// Batch transmission needs both the NFe maintenance right and a checkbox selection made
        /// only of pending NFe.
        /// </summary>
        protected override Boolean PodeTransmitirNfeSelecionadas()
        {
            if (!(PodeManterNotaFiscalEletronicaEntrada()
                  && PodeEfetivarNotasFiscaisEletronicasSelecionadas()))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false on an empty list or an empty selection. Otherwise every selected item must
        /// be an NFe whose situation implements IPendente, so one purchase order or one non-pending
        /// NFe disables the batch.
        /// </summary>
        private Boolean PodeEfetivarNotasFiscaisEletronicasSelecionadas()
        {
            if (Itens.IsNull()
                || !Itens.Data.Any())
            {
                return false;
            }

            if (MovimentacoesSelecionadas.Any())
            {
                if (MovimentacoesSelecionadas.All(x => x.Dto.Tipo == TipoMovimentacao.NotaFiscalEletronica)
                    &&
                    MovimentacoesSelecionadas.All(x => SituacoesMovimentacao.ObterPorCodigo(x.Dto.Situacao.Codigo)
                                                          .Is<IPendente>()))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Batch counterpart of TransmitirNfe. It transmits every checked DTO in one call and
        /// reports any failure as a plain message, with no duplicate-key handling.
        /// </summary>
        protected override async void TransmitirNfeSelecionadas()
        {
            if (MovimentacoesSelecionadas.IsEmpty())
            {
                return;
            }

            // The text is chosen by count. Two or more selected items get the plural wording, and
            // a single item gets the singular.
            var chaveAcesso = MovimentacoesSelecionadas.ToList().Count > 1 ? "as Notas Fiscais Eletrônicas selecionadas" :
                                                                       "a Nota Fiscai Eletrônica selecionada";

            var confirmacao = DialogoFactory.MostrarDialogoSimNao($"Tem certeza que deseja transmitir {chaveAcesso}?");

            if (confirmacao != MessageBoxResult.Yes)
            {
                return;
            }

            try
            {

                LoaderProcessoService.MostrarLoader("Transmitindo...");
                await TransmitirNfe<INotaFiscalEletronicaEntradaModuleService>(MovimentacoesSelecionadas.Select(x => x.Dto));
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        #endregion

        #region Notas Fiscais Eletrônicas de Entrada

        private void AdicionarNotaFiscalEletronicaEntrada()
        {
            Adicionar<NotaFiscalEletronicaEntradaViewModel>(nameof(NotaFiscalEletronicaEntradaFichaAdicionarView), TipoMovimentacao.NotaFiscalEletronica);
        }

        /// <summary>
        /// All() is true on an empty sequence, so with nothing checked verificarNfe is true, and
        /// the right plus PodeNavegarFicha is enough. With checked items, verificarNfe holds only
        /// if all are pending purchase orders.
        /// </summary>
        private bool PodeAdicionarNotaFiscalEletronicaEntrada()
        {
            var verificarNfe = MovimentacoesSelecionadas.All(x => x.Dto.Tipo == TipoMovimentacao.PedidoDeCompra)
                               && MovimentacoesSelecionadas.All(x => SituacoesMovimentacao.ObterPorCodigo(x.Dto.Situacao.Codigo).Is<IPendente>());

            if (PodeManterNotaFiscalEletronicaEntrada() && PodeNavegarFicha)
            {
                return (PodeManterMovimentacao || PodeManterMovimentacoes) || verificarNfe;
            }

            return false;
        }
        private Boolean PodeManterNotaFiscalEletronicaEntrada()
        {
            return Sessao.VerificarPermissao<MovimentacaoEntrada, ManterNotaFiscalEletronicaEntrada>();
        }
        #endregion

        #region Pedido de Compra

        private void AdicionarPedidoCompra()
        {
            // Purchase orders use a literal view name here, while DuplicarMovimentacao uses nameof
            // for the same view.
            Adicionar<PedidoCompraViewModel>("PedidoCompraFichaAdicionarView", TipoMovimentacao.PedidoDeCompra);
        }

        /// <summary>
        /// Unlike the other add commands, purchase orders also need one of the three
        /// manager/administrator roles.
        /// </summary>
        private bool PodeAdicionarPedidoCompra()
        {
            return Sessao.VerificarPermissao<MovimentacaoEntrada, ManterPedidoCompra>() && PodeNavegarFicha && PodeManterMovimentacao
                   && DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria));
        }

        #endregion

        #region Compra

        private void AdicionarCompra()
        {
            Adicionar<NotaFiscalCompraViewModel>("NotaFiscalCompraFichaAdicionarView", TipoMovimentacao.ManifestacaoDestinatario);
        }

        /// <summary>
        /// As with inbound NFe, an empty selection makes verificarPedidoCompra true. So without
        /// PodeManterMovimentacao, adding still works when nothing is checked or only pending
        /// purchase orders are checked.
        /// </summary>
        private bool PodeAdicionarCompra()
        {
            var verificarPedidoCompra = MovimentacoesSelecionadas.All(x => x.Dto.Tipo == TipoMovimentacao.PedidoDeCompra)
                                        && MovimentacoesSelecionadas.All(x => SituacoesMovimentacao.ObterPorCodigo(x.Dto.Situacao.Codigo).Is<IPendente>());

            return Sessao.VerificarPermissao<MovimentacaoEntrada, ManterCompra>() && PodeNavegarFicha && (PodeManterMovimentacao || verificarPedidoCompra);
        }
        #endregion

        #region Método Base

        /// <summary>
        /// The module and right to check come from the selected item's view model, so each movement
        /// type enforces its own maintenance right.
        /// </summary>
        public override bool PodeEditar()
        {
            return Itens != null && Itens.SelecionadoValido && Sessao.VerificarPermissao(Itens.Selecionado.ViewModel.Modulo, Itens.Selecionado.ViewModel.DireitoManter) &&
                   Itens.Selecionado.ViewModel.PodeEditar;
        }

        /// <summary>
        /// Edits through the selected item's own update form and main view model type, passing the
        /// list row DTO.
        /// </summary>
        protected override Task Editar()
        {
            return Editar(Itens.Selecionado.ViewModel.FichaAtualizar, Itens.Selecionado.ViewModel.ObterTipoViewModelPrincipal(), Itens.Selecionado.Dto);
        }
        #endregion

        #region CompartilharWhatsApp e EnviarEmail

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, purchase orders qualify in any situation,
        /// while NFe qualify only in situation code 2 or 4.
        /// </summary>
        private bool PodeEnviarEmailCompartilharWhatsApp()
        {
            return Itens.IsNotNull() && Itens.SelecionadoValido && (Itens.Selecionado.Dto.Tipo == TipoMovimentacao.PedidoDeCompra || Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaFiscalEletronica &&
                (Itens.Selecionado.Dto.Situacao.Codigo == 2 || Itens.Selecionado.Dto.Situacao.Codigo == 4));
        }

        /// <summary>
        /// The selected DTO is stored in DtoSelecionado before sending. Purchase orders go out as
        /// auxiliary documents and NFe as fiscal documents, and any other type sends nothing. Each
        /// successful send can record history through AdicionarHistoricoEmailEnviado.
        /// </summary>
        protected override async Task EnviarEmail()
        {
            var envioEmailService = ObterEnvioEmailService();
            DtoSelecionado = Itens.Selecionado.Dto;

            switch (Itens.Selecionado.Dto.Tipo)
            {
                case TipoMovimentacao.PedidoDeCompra:
                    await envioEmailService.EnviarEmailDocumentoAuxiliar(AdicionarHistoricoEmailEnviado);
                    break;
                case TipoMovimentacao.NotaFiscalEletronica:
                    await envioEmailService.EnviarEmailDocumentoFiscal(AdicionarHistoricoEmailEnviado);
                    break;
            }
        }
        #endregion

        #region CartaCorrecao

        /// <summary>
        /// Correction letters require an NFe in situation code 2 and the right to maintain
        /// movements.
        /// </summary>
        private bool PodeAdicionarCartaCorrecao()
        {
            return Itens.IsNotNull() && Itens.SelecionadoValido && Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaFiscalEletronica &&
                   Itens.Selecionado.Dto.Situacao.Codigo == 2 && PodeManterMovimentacao;
        }

        public bool AdicionarCartaCorrecaoVisivel => PodeAdicionarCartaCorrecao();

        /// <summary>
        /// Opens the correction letter list for a freshly fetched DTO. ParametroReferencia carries
        /// that DTO's Id so the list can filter by it.
        /// </summary>
        private async Task AdicionarCartaCorrecao()
        {
            var dtoEntrada = await ObterItemSelecionadoAtualizado();

            var navigationParameters = new NavigationParameters
            {
                { "ID", Guid.NewGuid().ToString() },
                { "dto", dtoEntrada },
                { nameof(ParametroReferencia), new ParametroReferencia(dtoEntrada.Id) }
            };

            NavigationService.Region.RequestNavigate("CartaCorrecaoListaView", result => { }, navigationParameters);
        }
        #endregion

        #region Imprimir

        /// <summary>
        /// Printing is allowed for purchase orders in any situation, for NFe in code 2 or in
        /// exactly Cancelado, and for purchase invoices whose Modelo code is 4.
        /// </summary>
        private bool PodeImprimir()
        {
            if (Itens.IsNotNull() && Itens.SelecionadoValido)
            {
                var podePesquisarNotasComprasManualmente =
                    Itens.Selecionado.Dto.Tipo == TipoMovimentacao.ManifestacaoDestinatario
                    && Itens.Selecionado.Dto.Modelo.Codigo == 4;

                return Itens.Selecionado.Dto.Tipo == TipoMovimentacao.PedidoDeCompra || (Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaFiscalEletronica
                                                                                         && (Itens.Selecionado.Dto.Situacao.Codigo == 2 ||
                                                                                         Itens.Selecionado.ViewModel.Situacao.IsExactlyObject<Cancelado>())) || podePesquisarNotasComprasManualmente;
            }

            return false;
        }

        /// <summary>
        /// Prints by movement type and records "Impresso gerado com sucesso" in the history unless
        /// a branch set erroNaImpressao.
        /// </summary>
        private async Task Imprimir()
        {
            var erroNaImpressao = false;
            var tipoMovimentacao = Itens.Selecionado.Dto.Tipo;

            switch (tipoMovimentacao)
            {
                case TipoMovimentacao.NotaFiscalEletronica:
                    // ContinueWith handles the fault, so the await itself never throws. The flag
                    // is set inside the continuation, and the await waits for that continuation,
                    // so the check below sees it.
                    await ImprimirDocumentoFiscalEletronico(Itens.ObterDtoItemSelecionado()).ContinueWith(task =>
                    {
                        if (task.IsFaulted)
                        {
                            HelperException.ShowLastException(task.Exception);
                            erroNaImpressao = true;
                        }
                    });
                    break;

                case TipoMovimentacao.ManifestacaoDestinatario:

                    // Any failure from ImprimirNotaFiscalCompra, including the bare exception it
                    // throws for an empty DFe, is treated as a missing XML file and offers a
                    // manual file pick.
                    await ImprimirNotaFiscalCompra().ContinueWith(task =>
                    {
                        if (task.IsFaulted)
                        {
                            var yesOrNo = DialogoFactory.MostrarDialogoSimNao("XML da nota não encontrado na pasta DFe. Você possui o XML?");

                            if (yesOrNo == MessageBoxResult.Yes)
                            {
                                var caminhoArquivoXml = PesquisarXmlNfe();

                                // An empty path ends the continuation and leaves erroNaImpressao
                                // unchanged.
                                if (string.IsNullOrWhiteSpace(caminhoArquivoXml))
                                    return;

                                var impressao = new ImpressaoDFeDto { DFe = File.ReadAllText(caminhoArquivoXml) };

                                ObterNfeProcEImprimir(impressao);
                            }

                            else
                            {
                                erroNaImpressao = true;
                            }
                        }
                    });

                    break;

                case TipoMovimentacao.PedidoDeCompra:

                    // Purchase orders print from a freshly fetched DTO. ImprimirPedidoCompra
                    // returns the error flag directly.
                    var dto = await ObterItemSelecionadoAtualizado();
                    erroNaImpressao = ImprimirPedidoCompra(dto);

                    break;
            }

            if (!erroNaImpressao)
            {
                await AdicionarHistorico("Impresso gerado com sucesso");
            }
        }

        /// <summary>
        /// Fetches the DANFE XML from the server and prints it. An empty DFe throws so the caller's
        /// continuation can take the manual XML path.
        /// </summary>
        private async Task ImprimirNotaFiscalCompra()
        {
            var impressao = await _service.Canal<IMovimentacaoEntradaModuleService, Task<ImpressaoDFeDto>>(service => service.ObterDanfeParaImpressaoAsync(Itens.Selecionado.Dto.Id));

            if (string.IsNullOrEmpty(impressao.DFe))
                throw new Exception();

            ObterNfeProcEImprimir(impressao);
        }

        /// <summary>
        /// Parses the XML into an nfeProc and prints its DANFE. A configured non-fiscal printer
        /// gets direct copies, otherwise a preview dialog opens.
        /// </summary>
        private void ObterNfeProcEImprimir(ImpressaoDFeDto impressao)
        {
            var nfeProc = ObterNfeProc(impressao.DFe);

            // An XML without protocol data gets a placeholder protNFe whose chNFe is the digits of
            // InfNFe.Id, or empty when that path is null, so DANFE generation still has a key.
            if (nfeProc.protNFe.IsNull())
                nfeProc.protNFe = new ProtNFe { infProt = new InfProt { chNFe = nfeProc.NFe?.InfNFe?.Id?.ApenasNumeros() ?? string.Empty } };

            var danfe = ObterDanfe(nfeProc);

            // "Nenhuma" counts as no printer configured and falls through to the preview.
            if (!DadosSistema.ImpressoraNaoFiscalDanfeNfe.IsNull() && DadosSistema.ImpressoraNaoFiscalDanfeNfe != "Nenhuma")
            {
                danfe.PrinterName = DadosSistema.ImpressoraNaoFiscalDanfeNfe;
                // The document is built once and then printed NumeroCopiasDanfeNfe times. For
                // example, 2 prints twice, and 0 or less prints nothing and skips the preview.
                danfe.CreateDocument();

                for (var i = 0; i < DadosSistema.NumeroCopiasDanfeNfe; i++)
                {
                    danfe.Print();
                }

                return;
            }

            danfe.ShowPreviewDialog();
        }


        /// <summary>
        /// Returns true when printing failed, matching the erroNaImpressao flag in Imprimir. Any
        /// exception is shown as a message instead of propagating.
        /// </summary>
        private Boolean ImprimirPedidoCompra(MovimentacaoDto dto)
        {
            try
            {
                var relatorio = ObterImpressoPedidoCompra(dto);
                _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalOutrosImpressos(relatorio);
                return false;
            }

            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
                return true;
            }
        }

        private RelatorioPedidoCompra ObterImpressoPedidoCompra(MovimentacaoDto dto)
        {
            // The report receives _service as well as the DTO.
            return new RelatorioPedidoCompra(dto, _service);
        }

        #endregion

        #region Imprimir Etiqueta

        private bool PodeImprimirEtiqueta()
        {
            // Labels can be printed for any valid selection, but only while PodeSelecionar() is
            // false.
            return Itens.IsNotNull() && Itens.SelecionadoValido && !PodeSelecionar();
        }

        /// <summary>
        /// Opens the label print form with a freshly fetched DTO under the key "dtoEntrada".
        /// </summary>
        private async void ImprimirEtiqueta()
        {
            var dtoEntrada = await ObterItemSelecionadoAtualizado();

            var navigationParameters = new NavigationParameters
            {
                { "ID", Guid.NewGuid().ToString() },
                { "dtoEntrada", dtoEntrada }
            };

            NavigationService.Region.RequestNavigate("EtiquetaImpressaoFichaView", result => { }, navigationParameters);
        }
        #endregion

        #region Visualizar

        /// <summary>
        /// Maximises the window before opening the report screen and passes a back action that
        /// restores it. This is the same pattern the XML import uses.
        /// </summary>
        private void Visualizar()
        {
            (Resolucao).To<ResolucaoBase>().Maximizar();

            var navigationParameters = new NavigationParameters();
            navigationParameters.Add("ItemModuloCreator", ItemModuloCreator.VisualizarRelatorio);
            navigationParameters.Add("VoltarAction", new Action(() => { (Resolucao).To<ResolucaoBase>().Restaurar(); }));

            Navegar("RelatorioFichaView", result => { }, navigationParameters);
        }

        private bool PodeVisualizar()
        {
            // The report view needs its own right plus the administrator or industry administrator
            // role. The Gerencial role used elsewhere is not enough here.
            return Sessao.VerificarPermissao<MovimentacaoEntrada, VisualizarRelatorio>() &&
                   DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)) && !PodeSelecionar();
        }

        #endregion

        #region Romaneio

        private bool PodeImprimirRomaneio()
        {
            return Itens.IsNotNull() && Itens.SelecionadoValido && Itens.Selecionado.Dto.Tipo == TipoMovimentacao.PedidoDeCompra;
        }

        /// <summary>
        /// Same flow as decomposition printing: loader, fresh DTO, report, non-fiscal printer, with
        /// errors shown and the loader always hidden.
        /// </summary>
        private async Task ImprimirRomaneio()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo...");
                var movimentacaoDto = await ObterItemSelecionadoAtualizado();
                var relatorio = new RelatorioRomaneioPedidoCompra(movimentacaoDto);
                _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalOutrosImpressos(relatorio);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        #endregion
        #region Pedido Compra Conferencia Entrada

        private bool PodeImprimirPedidoCompraConferenciaEntrada()
        {
            return Itens.IsNotNull() && Itens.SelecionadoValido && Itens.Selecionado.Dto.Tipo == TipoMovimentacao.PedidoDeCompra;
        }

        /// <summary>
        /// Same flow for the purchase order entry conference sheet.
        /// </summary>
        private async Task ImprimirPedidoCompraConferenciaEntrada()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo...");
                var movimentacaoDto = await ObterItemSelecionadoAtualizado();
                var relatorio = new RelatorioPedidoCompraConferenciaEntrada(movimentacaoDto);
                _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalOutrosImpressos(relatorio);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        #endregion

        #region Importar Nfe

        private bool PodeImportarNfe()
        {
            // Importing is gated on the purchase maintenance right, not on a separate import
            // right.
            return Sessao.VerificarPermissao<MovimentacaoEntrada, ManterCompra>() && PodeManterMovimentacao && !PodeSelecionar();
        }

        /// <summary>
        /// Gets an NFe XML path and opens the product–supplier mapping screen. With the recipient
        /// manifestation view right, the user may download the XML by access key. Without it, the
        /// user can only pick a local file.
        /// </summary>
        private void ImportarNfe()
        {
            if (Sessao.VerificarPermissao<ManifestacaoDestinatario, Visualizar>())
            {
                if (DialogoFactory.MostrarDialogoSimNao("Você já possui o XML?") == MessageBoxResult.Yes)
                {
                    var caminhoArquivoXml = PesquisarXmlNfe();

                    if (string.IsNullOrWhiteSpace(caminhoArquivoXml))
                        return;

                    NavegarParaRelacaoProdutoFornecedor(caminhoArquivoXml);
                }

                else
                {
                    var chaveAcesso = string.Empty;

                    // The dialog warns that the download confirms the operation through recipient
                    // manifestation and that this cannot be undone. An empty key returns without
                    // calling the server.
                    var resultadoInformarChaveAcesso = DialogoFactory.MostrarDialogoEntradaString(ref chaveAcesso, "Informe a chave de acesso da NF-e",
                        "Para efetuar o download o sistema tentará realizar a confirmação da operação através de manifestação do destinatário da NF-e e esse processo é irreversível.", new DuvidaSugestao());

                    if (resultadoInformarChaveAcesso != MessageBoxResult.OK)
                        return;

                    if (!string.IsNullOrEmpty(chaveAcesso))
                    {
                        try
                        {
                            // The server confirms the operation and returns the XML text, which is
                            // saved locally so the mapping screen can read it from disk.
                            var conteudoXml = _service.Canal<IMovimentacaoEntradaModuleService, string>(service => service.ConfirmarOperacaoDownloadXml(chaveAcesso));

                            var caminhoArquivoXml = CriarXml(conteudoXml, chaveAcesso);

                            NavegarParaRelacaoProdutoFornecedor(caminhoArquivoXml);
                        }
                        catch (Exception ex)
                        {
                            DialogoFactory.MostrarDialogoConfirma(ex.Message);
                        }
                    }
                }
            }

            else
            {
                var caminhoArquivoXml = PesquisarXmlNfe();

                if (string.IsNullOrWhiteSpace(caminhoArquivoXml))
                    return;

                NavegarParaRelacaoProdutoFornecedor(caminhoArquivoXml);
            }
        }

        /// <summary>
        /// Saves the XML as &lt;executable folder&gt;\DFe\DownloadXml\&lt;chaveAcesso&gt;.xml,
        /// creating the folder when missing. A file with the same key is handed to
        /// HelperXml.CriarArquivoXml with the same path.
        /// </summary>
        private string CriarXml(string conteudoXml, string chaveAcesso)
        {
            var local = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
            var downloadXmlDFeName = Path.Combine("DFe", "DownloadXml");
            var downloadXmlDFe = Path.Combine(local, downloadXmlDFeName);

            if (!Directory.Exists(downloadXmlDFe))
            {
                Directory.CreateDirectory(downloadXmlDFe);
            }

            var nomeArquivo = Path.Combine(downloadXmlDFe, $"{chaveAcesso}.xml");
            HelperXml.CriarArquivoXml(conteudoXml, nomeArquivo);

            return nomeArquivo;
        }

        /// <summary>
        /// Opens a file dialog filtered to .xml. Cancelling returns an empty string, which every
        /// caller treats as aborting.
        /// </summary>
        private string PesquisarXmlNfe()
        {
            var xmlNfe = new OpenFileDialog
            {
                DefaultExt = ".xml",
                Filter = "Arquivos xml (*.xml)|*.xml",
            };

            var result = xmlNfe.ShowDialog();

            if (result == false)
                return string.Empty;

            else
                return xmlNfe.FileName;
        }

        /// <summary>
        /// Any earlier subscription is disposed first, so at most one import waits for the mapping
        /// screen at a time.
        /// </summary>
        private void NavegarParaRelacaoProdutoFornecedor(string caminhoXml)
        {
            _gravouRelacaoProdutoFornecedorDisposable?.Dispose();
            // The handler uses the path carried by the event, not caminhoXml, to build the
            // movement.
            _gravouRelacaoProdutoFornecedorDisposable = _eventPublisher.GetEvent<GravouRelacaoProdutoFornecedorEvent>().Subscribe(@event => ObterMovimentacaoImportacaoXmlNFe(@event.CaminhoArquivoXml));

            (Resolucao).To<ResolucaoBase>().Maximizar();

            var navigationParameters = new NavigationParameters
            {
                { "ID", Guid.NewGuid().ToString() },
                { "CaminhoXml", caminhoXml },
                { "VoltarAction", new Action(() => { (Resolucao).To<ResolucaoBase>().Restaurar(); }) },
                { "Resolucao", Resolucao }
            };

            NavigationService.Region.RequestNavigate("RelacaoProdutoFornecedorFichaView", result => { }, navigationParameters);
        }

        /// <summary>
        /// One-shot handler: the subscription is dropped on the first event, before any work. It
        /// reads the XML bytes, asks the import service for a movement DTO and opens it in the
        /// purchase invoice add form.
        /// </summary>
        private void ObterMovimentacaoImportacaoXmlNFe(string caminhoArquivoXml)
        {
            _gravouRelacaoProdutoFornecedorDisposable?.Dispose();
            _gravouRelacaoProdutoFornecedorDisposable = null;

            try
            {
                var arquivoNfe = File.ReadAllBytes(caminhoArquivoXml);

                var movimentacaoDto = _executarProcessoService.AdicionarProcesso(() =>
                {
                    try
                    {
                        // Blocks on .Result inside the process service. A server failure is shown
                        // here and turned into null, and the null check below then stops without
                        // navigating.
                        return _service.Canal<IImportacaoXmlModuleService, Task<MovimentacaoDto>>(service => service.ObterMovimentacaoImportacaoXmlNFe(arquivoNfe)).Result;
                    }
                    catch (Exception exception)
                    {
                        HelperException.ShowLastException(exception);
                        return null;
                    }
                });

                if (movimentacaoDto.IsNull())
                    return;

                // Navigation is marshalled to the UI dispatcher so it runs on the UI thread
                // whichever thread raised the event.
                Application.Current.Dispatcher.Invoke(() => NavegarFicha(nameof(NotaFiscalCompraFichaAdicionarView), typeof(NotaFiscalCompraViewModel),
                    movimentacaoDto));
            }

            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        #endregion

        #endregion

        #region Propridades

        /// <summary>
        /// The constant false properties below hide actions that do not apply to incoming
        /// movements. The rest delegate to their command predicates.
        /// </summary>
        public bool ImprimirNotaPromissoriaVisivel => false;

        public bool ImprimirDuplicataVisivel => false;

        public bool ConsultarSituacaoVisivel => PodeConsultarSituacao();

        public bool ImprimirCarneVisivel => false;

        /// <summary>
        /// Items in this list can always be selected.
        /// </summary>
        public override bool PodeSelecionarItem => true;

        public bool FaturarDocumentoAuxiliarVisivel => false;

        public bool FaturarDocumentoAuxiliarParaNotaManualVisivel => false;

        public bool MesclarDocumentoAuxiliarOrdemServicoVisivel => false;

        public bool ImprimirComprovanteEntregaVisivel => false;

        public bool ImprimirComprovanteDevolucaoVisivel => false;

        public bool VerificarQuantidadesVisivel => false;

        public bool ImprimirDavOs40ColunasVisivel => false;

        public bool ImprimirDav40ColunasVisivel => false;

        public bool ImprimirOrcamento40ColunasVisivel => false;

        public bool ImprimirRomaneio40ColunasVisivel => false;

        public bool ImprimirRelatorioSeparacaoItens40ColunasVisivel => false;

        public bool ImprimirEtiquetaVolumeVisivel => false;

        public bool GerarOrdemProducaoVisivel => false;

        public bool ImprimirRomaneioVisivel => PodeImprimirRomaneio();

        public bool ImprimirPedidoCompraConferenciaEntradaVisivel => PodeImprimirPedidoCompraConferenciaEntrada();

        public bool AbrirTelaFormacaoPrecoVendaVisivel => PodeAbrirTelaFormacaoPrecoVenda();

        public bool ImprimirDecomposicaoVisivel => PodeImprimirDecomposicao();

        public bool ImprimirEtiquetaVisivel => PodeImprimirEtiqueta();

        public bool ImprimirPreviewDocumentoFiscalEletronicoVisivel => PodeImprimirPreviewDocumentoFiscalEletronico();

        public bool CancelarPorSubstituicaoVisivel => false;

        public bool ImprimirTicketTrocaVisivel => false;

        public bool ImprimirEtiquetaObjetosVisivel => false;

        public bool CriarControleEntregaVisivel => false;

        public bool CompartilharWhatsAppVisivel => PodeEnviarEmailCompartilharWhatsApp();

        public bool TransformarOrcamentoEmDavEDavOsVisivel => false;

        public bool TransformarDavEmDavOsVisivel => false;

        public bool EnviarEmailVisivel => PodeEnviarEmailCompartilharWhatsApp();

        public bool RecriarXmlVisivel => PodeRecriarXml();

        public bool PararNotificacaoVisivel => false;

        public bool ImprimirReduzidoVisivel => false;

        public bool ImprimirDavReduzidoDuplicadoVisivel => false;

        public bool ImprimirDavOsReduzidoDuplicadoVisivel => false;

        public bool ExibirAnexosVisivel => false;

        public bool ImprimirContratoVisivel => false;

        public bool ImprimirDanfeSimplifcadoeEtiquetaVisivel => false;

        public bool AbrirApoioEstrategicoVendaVisivel => false;

        public bool ImprimirItensDevolvidosVisivel => false;

        public bool AlterarSituacaoVisivel => PodeAlterarSituacao();

        public bool GerarFaturaFiscalVisivel => false;

        /// <summary>
        /// Shares the selected document through WhatsApp, passing the type and whether the
        /// situation code is 4 as the cancelado flag. Purchase orders use the auxiliary-document
        /// path and NFe the fiscal one, and other types share nothing.
        /// </summary>
        protected override async Task CompartilharWhatsApp()
        {
            var compartilharWhatsAppService = ObterCompartilharWhatsAppService();
            var cancelado = Itens.Selecionado.Dto.Situacao.Codigo.Equals(4);

            switch (Itens.Selecionado.Dto.Tipo)
            {
                case TipoMovimentacao.PedidoDeCompra:
                    await compartilharWhatsAppService.CompartilharDocumentoAuxiliarSaidaAsync(AdicionarHistoricoCompatilhamentoWhatsApp, Itens.Selecionado.Dto.Tipo, cancelado);
                    break;
                case TipoMovimentacao.NotaFiscalEletronica:
                    await compartilharWhatsAppService.CompartilharDocumentoFiscalAsync(AdicionarHistoricoCompatilhamentoWhatsApp, Itens.Selecionado.Dto.Tipo, cancelado);
                    break;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Releases a pending import subscription before the base disposal so the event no longer
        /// references this view model.
        /// </summary>
        public override void Dispose()
        {
            if (_gravouRelacaoProdutoFornecedorDisposable.IsNotNull())
            {
                _gravouRelacaoProdutoFornecedorDisposable.Dispose();
            }

            base.Dispose();
        }

        /// <summary>
        /// Runs the caller's back action before closing, for example to restore the window size the
        /// caller changed.
        /// </summary>
        public override void FecharView()
        {
            _voltarAction?.Invoke();
            base.FecharView();
        }
        #endregion

        #region Comandos

        /// <summary>
        /// Shows the "more" menu when at least one of these actions is visible. When none is, it
        /// returns Hidden rather than Collapsed, so the button keeps its layout space.
        /// </summary>
        public override Visibility ExibirOpcaoMaisNasAcoesItemLista
        {
            get
            {
                var algumaValidacaoValida = ImprimirDuplicataVisivel || ImprimirCarneVisivel || ImprimirNotaPromissoriaVisivel || ConsultarSituacaoVisivel ||
                                            ImprimirComprovanteEntregaVisivel || ImprimirComprovanteDevolucaoVisivel || ImprimirRomaneioVisivel ||
                                            VerificarQuantidadesVisivel || ImprimirDavOs40ColunasVisivel ||
                                            ImprimirDav40ColunasVisivel || ImprimirOrcamento40ColunasVisivel || ImprimirRomaneio40ColunasVisivel ||
                                            ImprimirRelatorioSeparacaoItens40ColunasVisivel ||
                                            ImprimirEtiquetaVolumeVisivel || GerarOrdemProducaoVisivel || RecriarXmlVisivel || ImprimirEtiquetaObjetosVisivel ||
                                            ImprimirTicketTrocaVisivel || AbrirTelaFormacaoPrecoVendaVisivel || ImprimirEtiquetaVisivel ||
                                            CriarControleEntregaVisivel || TransformarOrcamentoEmDavEDavOsVisivel || TransformarDavEmDavOsVisivel ||
                                            CompartilharWhatsAppVisivel || DuplicarMovimentacaoVisivel || PararNotificacaoVisivel || ImprimirPedidoCompraConferenciaEntradaVisivel || AlterarSituacaoVisivel;

                return algumaValidacaoValida ? Visibility.Visible : Visibility.Hidden;
            }
        }

        public ICommand AdicionarPedidoCompraCommand { get; set; }

        public ICommand AdicionarNotaCompraCommand { get; set; }

        public ICommand AdicionarNotaFiscalCommand { get; set; }

        public ICommand EnviarEmailCommand { get; set; }

        public ICommand AdicionarCartaCorrecaoCommand { get; set; }

        public ICommand ImprimirCommand { get; set; }

        public ICommand ImprimirEtiquetaCommand { get; set; }

        public ICommand ImportarNfeCommand { get; set; }

        public ICommand VisualizarRelatorioCommand { get; set; }

        public ICommand ImprimirRomaneioCommand { get; set; }

        public ICommand ImprimirPedidoCompraConferenciaEntradaCommand { get; set; }

        public ICommand ConsultarSituacaoCommand { get; set; }

        public ICommand ImprimirPreviewDocumentoFiscalEletronicoCommand { get; set; }

        public ICommand RecriarXmlCommand { get; set; }

        public ICommand DuplicarMovimentacaoCommand { get; set; }

        public ICommand AbrirTelaFormacaoPrecoVendaCommand { get; set; }

        public ICommand ImprimirDecomposicaoCommand { get; set; }

        public ICommand CompartilharWhatsAppCommand { get; set; }
        #endregion
    }
}
