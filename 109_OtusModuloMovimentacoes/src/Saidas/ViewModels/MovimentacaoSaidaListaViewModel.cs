/*
 * Lists outgoing movements and exposes the actions a user can run on the selected row or on a
 * multi-row selection. The constructor hands the shared services to the ListaMovimentacao base,
 * keeps its own references, and pairs each command with an execute handler and a CanExecute
 * predicate. The predicates check the selection, the movement type, the document situation code
 * and the user's profile or permissions. Printing goes through report objects: ImprimirTudo builds
 * one report on a worker thread and shows its preview back on the UI dispatcher, while
 * ProcessarImpressoNotaFiscalEletronicaSaida grows a single report by appending pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.Comuns;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Messages;
using MelriRa.Infrastructure.Crosscutting.Messages.Move;
using MelriRa.Infrastructure.Crosscutting.Messages.ParaTodosModulos;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.Parameters;
using MelriRa.Infrastructure.Crosscutting.Model.Parameters.Base;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Model.Telefone;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.Movimentacoes.Base.Services;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Comuns.Services;
using Otus.Modulo.Movimentacoes.Comuns.Services.TransformarOrcamentoEmDavEDavOs;
using Otus.Modulo.Movimentacoes.Comuns.ViewModels;
using Otus.Modulo.Movimentacoes.Saidas.Business;
using Otus.Modulo.Movimentacoes.Saidas.Views;
using Prism.Modularity;
using Prism.Regions;
using MovimentacaoBaseDto = MelriRa.Application.Main.Dto.Movimentacoes.MovimentacaoBaseDto;
using MovimentacaoDto = MelriRa.Application.Main.Dto.Movimentacoes.MovimentacaoDto;
using MovimentacaoSaida = MelriRa.Infrastructure.Crosscutting.Module.MovimentacaoSaida;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels
{
    public partial class MovimentacaoSaidaListaViewModel : ListaMovimentacao<MovimentacaoListaItemViewModel,
            IMovimentacaoSaidaModuleService, MovimentacaoSaida, IOrigemSaida>
    {

        /// <summary>
        /// Services the handlers use directly; the same instances are also passed to the base
        /// constructor, so both layers share one service object of each kind.
        /// </summary>
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;
        private readonly IConfiguracaoClientService _configuracaoClientService;
        private readonly IArquivoAuxiliarService _arquivoAuxiliarService;
        /// <summary>
        /// Read-side repository for PAF-ECF records, injected for handlers that query those
        /// registers.
        /// </summary>
        private readonly IRegistroPafEcfRepositoryRead _registroRRepositoryPafBaseRead;
        /// <summary>
        /// Prism module manager, used to load a module on demand before navigating to one of its
        /// views, as CriarControleEntrega does.
        /// </summary>
        private readonly IModuleManager _moduleManager;
        /// <summary>
        /// Set to true in the constructor, so selection starts enabled for every new instance.
        /// </summary>
        private bool _podeSelecionar;
        /// <summary>
        /// Per-instance flags kept alongside the long-running actions such as NFS-e transmission
        /// and e-mail sending.
        /// </summary>
        private bool _transmitindoNfse;
        private bool _enviandoEmail;

        /// <summary>
        /// Esta propriedade é para fechar os filtor simples e avançado quando
        /// o mesmo for cancelado ou confirmado pelo usuario.
        /// </summary>
        public bool Ativo
        {
            // Backed by the property store of the Mvvm base, so SetProperty raises change
            // notification for bindings that open or close the filter panels.
            get { return GetProperty(() => Ativo); }
            set { SetProperty(() => Ativo, value); }
        }

        /// <summary>
        /// Bindable flag the view can use to move keyboard focus to the selected row.
        /// </summary>
        public bool FocoItemSelecionado
        {
            get { return GetProperty(() => FocoItemSelecionado); }
            set { SetProperty(() => FocoItemSelecionado, value); }
        }


        /// <summary>
        /// Services shared with the base list (notification, boleto proxy, auxiliary files, client
        /// configuration, non-fiscal printer) go to the base constructor in the order it declares,
        /// not the order of this signature.
        /// </summary>
        public MovimentacaoSaidaListaViewModel(ISessao sessao,
            IWService service,
            IEntityFiltroMovimentacao<MovimentacaoBaseDto, IMovimentacaoSaidaModuleService, IOrigemSaida> filtroMovimentacao,
            IEntityFiltroAvancadoMovimentacao<MovimentacaoBaseDto, IMovimentacaoSaidaModuleService, IOrigemSaida> filtroAvancado,
            INotificacao notificacao,
            IImpressoraNaoFiscalService impressoraNaoFiscalService,
            IConfiguracaoClientService configuracaoClientService,
            IBoletoProxyService boletoProxyService,
            IArquivoAuxiliarService arquivoAuxiliarService,
            IRegistroPafEcfRepositoryRead registroRRepositoryPafBaseRead,
            IModuleManager moduleManager)
            : base(sessao,
            service,
            filtroMovimentacao,
            filtroAvancado,
            notificacao,
            boletoProxyService,
            arquivoAuxiliarService,
            configuracaoClientService,
            impressoraNaoFiscalService)
        {
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            _configuracaoClientService = configuracaoClientService;
            _arquivoAuxiliarService = arquivoAuxiliarService;
            _registroRRepositoryPafBaseRead = registroRRepositoryPafBaseRead;

            // Stored again here after the base constructor has run, so the instance holds the
            // service instance it was given.
            Service = service;
            _podeSelecionar = true;
            _moduleManager = moduleManager;

            #region Commands

            // AsyncCommand wraps a Task-returning handler. The AppCommand.CreateCommand entries
            // below wrap the other handlers. In both cases the second argument decides whether
            // bound buttons are enabled.
            ImprimirNotaPromissoriaCommand = new AsyncCommand(ImprimirPromissoria, PodeImprimirNotaPromissoria);
            EnviarEmailCommand = new AsyncCommand(EnviarEmail, PodeEnviarEmail);
            AdicionarCartaCorrecaoCommand = new AsyncCommand(AdicionarCartaCorrecao, PodeAdicionarCartaCorrecao);
            ImprimirCarneCommand = new AsyncCommand(ImprimirCarne, PodeImprimirCarne);
            ImprimirDuplicataCommand = new AsyncCommand(ImprimirDuplicata, PodeImprimirDuplicata);
            ImprimirComprovanteEntregaCommand = new AsyncCommand(ImprimirComprovanteEntrega, PodeImprimirComprovanteEntrega);
            ImprimirComprovanteDevolucaoCommand = new AsyncCommand(ImprimirComprovanteDevolucao, PodeImprimirComprovanteDevolucao);
            ImprimirCommand = new AsyncCommand(Imprimir, PodeImprimir);
            AdicionarPreVendaCommand = AppCommand.CreateCommand(AdicionarPreVenda, PodeAdicionarPreVenda);
            AdicionarNotaManualCommand = AppCommand.CreateCommand(AdicionarNotaManual, PodeAdicionarNotaManual);
            AdicionarDavCommand = AppCommand.CreateCommand(AdicionarDav, PodeAdicionarDav);
            AdicionarDavOsCommand = AppCommand.CreateCommand(AdicionarDavOs, PodeAdicionarDavOs);
            AdicionarOrcamentoCommand = AppCommand.CreateCommand(AdicionarOrcamento, PodeAdicionarOrcamento);
            AdicionarNotaServicoCommand = AppCommand.CreateCommand(AdicionarNotaFiscalServico, PodeAdicionarNotaFiscalServico);
            AdicionarNotaFiscalCommand = AppCommand.CreateCommand(AdicionarNotaFiscalEletronicaSaida, PodeAdicionarNotaFiscalEletronicaSaida);
            FaturarDocumentoAuxiliarCommand = AppCommand.CreateCommand(FaturarDocumentoAuxiliar, PodeFaturarDocumentoAuxiliar);
            FaturarDocumentoAuxiliarParaNotaManualCommand = AppCommand.CreateCommand(FaturarDocumentoAuxiliarParaNotaManual, PodeFaturarDocumentoAuxiliarParaNotaManual);
            MesclarDocumentoAuxiliarOrdemServicoCommand = AppCommand.CreateCommand(MesclarDocumentoAuxiliarOrdemServico, PodeMesclarDocumentoAuxiliarOrdemServico);
            MesclarDocumentoAuxiliarVendaCommand = AppCommand.CreateCommand(MesclarDocumentoAuxiliarVenda, PodeMesclarDocumentoAuxiliarVenda);
            MesclarOrcamentoCommand = AppCommand.CreateCommand(MesclarOrcamento, PodeMesclarOrcamento);
            DuplicarMovimentacaoCommand = AppCommand.CreateCommand(DuplicarMovimentacao, PodeDuplicarMovimentacao);
            TransformarOrcamentoEmDavEDavOsCommand = AppCommand.CreateCommand(TransformarOrcamentoEmDavEDavOs, PodeTransformarOrcamentoEmDavEDavOs);
            TransformarDavEmDavOsCommand = AppCommand.CreateCommand(TransformarDavEmDavOs, PodeTransformarDavEmDavOs);
            VisualizarRelatorioCommand = AppCommand.CreateCommand(Visualizar, PodeVisualizar);
            ConsultarSituacaoCommand = new AsyncCommand(ConsultarSituacao, PodeConsultarSituacao);
            VerificarQuantidadesCommand = new AsyncCommand(VerificarQuantidades, PodeVerificarQuantidades);
            ImprimirDavOs40ColunasCommand = new AsyncCommand(ImprimirDavOs40Colunas, PodeImprimirDavOs40Colunas);
            ImprimirDav40ColunasCommand = new AsyncCommand(ImprimirDav40Colunas, PodeImprimirDav40Colunas);
            ImprimirOrcamento40ColunasCommand = new AsyncCommand(ImprimirOrcamento40Colunas, PodeImprimirOrcamento40Colunas);
            // The 40-column romaneio and the full romaneio share the PodeImprimirRomaneio
            // predicate, so both are enabled or disabled together.
            ImprimirRomaneio40ColunasCommand = new AsyncCommand(ImprimirRomaneio40Colunas, PodeImprimirRomaneio);
            ImprimirRelatorioSeparacaoItens40ColunasCommand = new AsyncCommand(ImprimirRelatorioSeparacaoItens40Colunas, PodeImprimirRelatorioSeparacaoItens40Colunas);
            ImprimirRomaneioCommand = new AsyncCommand(ImprimirRomaneio, PodeImprimirRomaneio);
            ImprimirEtiquetaVolumeCommand = new AsyncCommand(ImprimirEtiquetaVolume, PodeImprimirEtiquetaVolume);
            ImprimirEtiquetaObjetosCommand = new AsyncCommand(ImprimirEtiquetaObjetos, PodeImprimirEtiquetaObjetos);
            ImprimirTicketTrocaCommand = new AsyncCommand(ImprimirTicketTroca, PodeImprimirTicketTroca);
            TransmitirNfseCommand = new AsyncCommand(TransmitirNfse, PodeTransmitirNfse);
            FaturarServicosDavOsCommand = new AsyncCommand(FaturarServicos,
                PodeFaturarServicos);
            MesclarPagamentosCommand = new AsyncCommand(MesclarPagamentos, PodeMesclarPagamentos);
            ImprimirPreviewDocumentoFiscalEletronicoCommand = new AsyncCommand(ImprimirPreviewDocumentoFiscalEletronico, PodeImprimirPreviewDocumentoFiscalEletronico);
            ImprimirDanfeSimplificadoEtiquetaCommand = new AsyncCommand(ImprimirDanfeSimplificadoEtiqueta, PodeImprimirDanfeSimplificadoEtiqueta);
            RecriarXmlCommand = AppCommand.CreateCommand(RecriarXml, PodeRecriarXml);
            GerarOrdemProducaoCommand = new AsyncCommand(GerarOrdemProducao,
                PodeGerarOrdemProducao);
            CancelarPorSubstituicaoCommand = AppCommand.CreateCommand(CancelarPorSubstituicao,
                PodeCancelarPorSubstituicao);
            ImprimirTudoCommand = new AsyncCommand(ImprimirTudo, PodeImprimirTudo);
            CriarControleEntregaCommand = new AsyncCommand(CriarControleEntrega, PodeCriarControleEntrega);
            // The only command built with an extra third argument to CreateCommand.
            TransmitirNfceCommand = AppCommand.CreateCommand(TransmitirNfce, PodeTransmitirNfce, false);
            CompartilharWhatsAppCommand = new AsyncCommand(CompartilharWhatsApp, PodeCompartilharWhatsApp);
            ImprimirReduzidoCommand = new AsyncCommand(ImprimirReduzido, PodeImprimirReduzido);
            ImprimirDavReduzidoDuplicadoCommand = new AsyncCommand(ImprimirDavReduzidoDuplicado, PodeDavImprimirReduzidoDuplicado);
            ImprimirDavOsReduzidoDuplicadoCommand = new AsyncCommand(ImprimirDavOsReduzidoDuplicado, PodeDavOsImprimirReduzidoDuplicado);
            ExibirAnexosCommand = new AsyncCommand(Anexos, PodeExibirAnexos);
            ImprimirContratoLocacaoCommand = new AsyncCommand(ImprimirContratoLocacao, PodeImprimirContrato);
            // Printing and generating the fiscal invoice share PodeGerarFaturaFiscal, so both
            // follow one enablement rule.
            ImprimirFaturaFiscalCommand = new AsyncCommand(ImprimirFaturaFiscal, PodeGerarFaturaFiscal);
            GerarFaturaFiscalCommand = new AsyncCommand(GerarFaturaFiscal, PodeGerarFaturaFiscal);
            PararNotificacaoCommand = new AsyncCommand(PararNotificacao, PodePararNotificacao);
            ApoioEstrategicoVendaCommand = new AsyncCommand(AbrirApoioEstrategicoVenda,
                PodeAbrirApoioEstrategicoVenda);
            ImprimirItensDevolvidosCommand = new AsyncCommand(ImprimirItensDevolvidos, PodeImprimirItensDevolvidos);
            ImprimirEtiquetaCommand = AppCommand.CreateCommand(ImprimirEtiqueta, PodeImprimirEtiqueta);
            #endregion

            // Set last, after every command exists, so bindings that react to Ativo see a fully
            // built view model.
            Ativo = true;
        }

        /// <summary>
        /// Needs a valid selection, one of the two administrator profiles, and the
        /// PermitirVisualizarApoioEstrategico permission on MovimentacaoSaida. All three must hold.
        /// </summary>
        private bool PodeAbrirApoioEstrategicoVenda()
        {
            return Itens.IsNotNull() && Itens.SelecionadoValido
                   && DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)) &&
                   DadosSistema.VerificarPermissao<MovimentacaoSaida,
                       PermitirVisualizarApoioEstrategico>();
        }

        private async Task AbrirApoioEstrategicoVenda()
        {
        }

        /// <summary>
        /// Prints only when the selected row is an outgoing electronic invoice whose situation is
        /// Autorizada. Otherwise it returns without doing anything.
        /// </summary>
        public async Task ImprimirDanfeSimplificadoEtiqueta()
        {
            if (Itens != null && Itens.SelecionadoValido &&
                Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaFiscalEletronicaSaida &&
                Itens.Selecionado.Dto.Situacao.Codigo == (int)DocumentoFiscalEletronicoSituacao.Autorizada)
            {
                DANFENFCeEtiquetaService danfeEtiqueta = new DANFENFCeEtiquetaService();
                // Turns off the confirmation prompt, so the label prints straight after the
                // command is clicked.
                danfeEtiqueta.MensagemConfirmarImpressao = false;
                danfeEtiqueta.ImprimirAsync(DadosSistema.EmpresaAtiva.Codigo, Itens.Selecionado.Dto.Codigo);
            }
        }

        /// <summary>
        /// The situation is tested against the literal code 2, while the handler compares against
        /// DocumentoFiscalEletronicoSituacao.Autorizada.
        /// </summary>
        private bool PodeImprimirDanfeSimplificadoEtiqueta()
        {
            return Itens != null && Itens.SelecionadoValido &&
                   Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaFiscalEletronicaSaida &&
                   Itens.Selecionado.Dto.Situacao.Codigo == 2;
        }

        /// <summary>
        /// The module is loaded before navigation, so that the ControleEntregaFichaAdicionarView
        /// view can be resolved from the region.
        /// </summary>
        private async Task CriarControleEntrega()
        {
            _moduleManager.LoadModule("ControleEntregaModulo");

            var dto = await ObterDtoItemSelecionado();
            // The selected DTO may be a MovimentacaoBaseDto that is not a MovimentacaoDto. In that
            // case the cast gives null and the user sees a message instead of the form.
            var dtoMovimentacaoDto = dto as MovimentacaoDto;

            if (dtoMovimentacaoDto.IsNull())
            {
                DialogoFactory.MostrarDialogoConfirma(
                    "Não é possível criar controle de entrega da movimentação selecionada", false,
                    HorizontalAlignment.Center);
                return;
            }

            // The DTO travels to the target view as the navigation parameter "MovimentacaoDto".
            // The callback ignores the navigation result.
            Navegar("ControleEntregaFichaAdicionarView", navigationResult =>
            {
                return;
            }, new NavigationParameters { { "MovimentacaoDto", dtoMovimentacaoDto } });
        }

        /// <summary>
        /// In C#, &amp;&amp; binds tighter than ||. The expression therefore reads (valid selection
        /// and administrator profile) or additional module 66 is enabled. With module 66 present
        /// the command is enabled even when nothing is selected.
        /// </summary>
        private bool PodeCriarControleEntrega()
        {
            return Itens.IsNotNull() && Itens.SelecionadoValido &&
            DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)) ||
            DadosSistema.ContemModuloAdicional(66);
        }


        /// <summary>
        /// Enabled for a non-empty selection that is entirely of one kind: all budgets, all DAVs,
        /// or all DAV-OS. It is also enabled when all rows are outgoing electronic invoices with
        /// one common situation code, 2 or 4.
        /// </summary>
        private bool PodeImprimirTudo()
        {
            if (MovimentacoesSelecionadas.IsNullOrEmpty()) return false;

            var todosOrcamento = MovimentacoesSelecionadas.All(m => m.Dto.Tipo == TipoMovimentacao.Orcamento);

            var todosDav = MovimentacoesSelecionadas.All(m => m.Dto.Tipo == TipoMovimentacao.Dav);

            var todosDavOs = MovimentacoesSelecionadas.All(m => m.Dto.Tipo == TipoMovimentacao.DavOs);

            if (todosOrcamento || todosDav || todosDavOs)
                return true;

            var todosNotasFiscaisEletronicas = MovimentacoesSelecionadas.All(m => m.Dto.Tipo == TipoMovimentacao.NotaFiscalEletronicaSaida);

            // A mixed selection that is not uniform in type and is not all electronic invoices
            // ends here with false.
            if (!todosNotasFiscaisEletronicas)
                return false;

            // All invoices must share the same code. Codes 2, 2, 2 give true, while 2, 4, 2 fail
            // both All checks and give false.
            return MovimentacoesSelecionadas.All(m => m.Dto.Situacao.Codigo == 2) ||
                   MovimentacoesSelecionadas.All(m => m.Dto.Situacao.Codigo == 4);
        }


        /// <summary>
        /// The report starts as null and is assigned inside the worker thread.
        /// </summary>
        private async Task ImprimirTudo()
        {
            XtraReport relatorio = null;

            // The loader is shown on the calling thread before the work starts. It is hidden later
            // on the dispatcher, together with showing the preview.
            LoaderProcessoService.MostrarLoader("Processando...");

            // The async lambda is cast to Action and run as the body of a new thread, so
            // ImprimirTudoInterno runs off the calling thread. ImprimirTudoInterno receives null
            // as its starting report.
            Thread thread = new Thread(() => ((Action)(async () =>
            {
                relatorio = await ImprimirTudoInterno(null);

                // Hiding the loader and opening the preview touch the UI, so they are marshalled
                // back through Global.BeginInvoke.
                Global.BeginInvoke(() =>
                {
                    LoaderProcessoService.OcultarLoader();
                    relatorio.ShowPreviewDialog();
                });
            }))());

            // Nothing in this method awaits the thread, so the command's task finishes right after
            // the thread starts, while the report is still being built.
            thread.Start();
        }

        /// <summary>
        /// Realiza a impressão do NFCe ou NFe de saída de acordo com o tamanho de coluna usado
        /// </summary>
        /// <param name="relatorio">Referênica de relatório principal</param>
        /// <param name="dto">Dto da NFCe ou NFe a ser impresso</param>
        /// <returns>Relatório contendo a impressão do NFCe ou NFe</returns>
        private async Task<XtraReport> ProcessarImpressoNotaFiscalEletronicaSaida(XtraReport relatorio,
            MovimentacaoDto dto)
        {
            // On the first call the dto's printout becomes the report itself.
            if (relatorio.IsNull())
            {
                relatorio = await ObterImpressoDocumentoFiscalEletronico(dto);
            }
            else
            {
                // On later calls the new printout's pages are appended to the existing report. For
                // example, a 2-page report plus a 1-page invoice printout gives one 3-page report.
                // Callers must therefore keep the returned reference and pass it back in to
                // accumulate pages.
                var aux = await ObterImpressoDocumentoFiscalEletronico(dto);
                relatorio.Pages.AddRange(aux.Pages);
            }

            // Returns the same instance it was given when one was passed in, or a new one when the
            // input was null.
            return relatorio;
        }
    }
}
