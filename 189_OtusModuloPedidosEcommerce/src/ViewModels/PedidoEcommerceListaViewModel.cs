/*
 * Lists e-commerce orders behind a status filter and lets the user act on each order through an
 * e-commerce API: advance its status, cancel it, add a tracking code, generate a DAV, or attach an
 * NFe. The constructor registers the filter options and gives each one the same API client, which
 * the status and tracking commands then use to send updated orders. After a status change
 * succeeds, the flow may go straight on to DAV generation, which asks the module service to build
 * an outgoing movement and then navigates to that list. Attaching an NFe takes the XML from the
 * server or from a user-picked file, renders a DANFE to PDF, and posts both encoded in base64.
 * Long calls show a loader, continue off the UI thread, and marshal UI updates back through
 * ThreadPrincipal.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Ecommerces;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfePaisagem;
using MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfeRetrato;
using MelriRa.Infrastructure.Crosscutting.Service.Ecommerce;
using MelriRa.Infrastructure.Crosscutting.Service.Ecommerce.Classes;
using MelriRa.Infrastructure.Crosscutting.Service.Ecommerce.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Crosscutting.ViewModel.Grid.Interfaces;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Prism.Regions;
using System.Windows.Forms;
using System.IO;
using DevExpress.XtraReports.UI;
using DevExpress.Mvvm;
using System.Windows.Input;
using System.Windows;
using System.Linq;

namespace Otus.Modulo.PedidosEcommerce.ViewModels
{
    public class PedidoEcommerceListaViewModel : ListaSemPaginacao<IEnumerable<PedidoEcommerce>, PedidoEcommerce, PedidoEcommerceViewModel>
    {
        #region Atributos

        /// <summary>
        /// Module service channel, used for the full order DTO, DAV creation and the stored NFe
        /// XML.
        /// </summary>
        private readonly IWService _service;
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;
        private readonly IEventPublisher _eventPublisher;
        /// <summary>
        /// Built in the constructor from the e-commerce configuration and shared with every filter
        /// option; it stays unassigned if that setup throws.
        /// </summary>
        private readonly IApiEcommerce _apiEcommerce;

        #endregion

        #region Construtor

        public PedidoEcommerceListaViewModel(IWService service,
                                             IImpressaoRelatorioService impressaoRelatorioService,
                                             IEventPublisher eventPublisher)
            : base(new OpcaoPedidoEcommerce("Todos"))
        {
            _service = service;
            _impressaoRelatorioService = impressaoRelatorioService;
            _eventPublisher = eventPublisher;
            
            AtualizarCommand = new DelegateCommand(Atualizar);
            ImprimirCommand = new DelegateCommand(Imprimir);
            // These async commands receive the row as their parameter and are enabled only while
            // the matching Pode... predicate returns true for it.
            ExecutarAcaoCommand = new AsyncCommand<PedidoEcommerceViewModel>(ExecutarAcao, PodeExecutarAcao);
            CancelarCommand = new AsyncCommand<PedidoEcommerceViewModel>(Cancelar, PodeCancelar);
            GerarDavCommand = new AsyncCommand<PedidoEcommerceViewModel>(GerarDav, PodeGerarDav);
            // Takes no parameter; both the method and its predicate work on Itens.Selecionado.
            AdicionarCodigoRastreamentoCommand = new AsyncCommand(AdicionarCodigoRastreamento, PodeAdicionarCodigoRastreamento);
            AnexarNfeCommand = new DelegateCommand<PedidoEcommerceViewModel>(AnexarNfe, PodeAnexarNfe);
      
            // Setup errors are shown instead of rethrown, so the view model is still created even
            // when the e-commerce configuration is missing or invalid.
            try
            {
                #region Pesquisa
                
                Pesquisa.AdicionarOpcao(new OpcaoPedidoEcommerce("Aguardando"));
                Pesquisa.AdicionarOpcao(new OpcaoPedidoEcommerce("Processado"));
                Pesquisa.AdicionarOpcao(new OpcaoPedidoEcommerce("Confirmado"));
                Pesquisa.AdicionarOpcao(new OpcaoPedidoEcommerce("Enviado"));
                Pesquisa.AdicionarOpcao(new OpcaoPedidoEcommerce("Entregue"));
                Pesquisa.AdicionarOpcao(new OpcaoPedidoEcommerce("Cancelado"));

                #endregion
                #region Ecommerce

                var dadosConfiguracao = DadosSistema.ConfiguracaoDto.Ecommerce;

                _apiEcommerce = new ApiEcommerce(dadosConfiguracao.Url.Valor, dadosConfiguracao.Token.Valor,
                    DadosSistema.ObterProxy());

                // Must run after every AdicionarOpcao call above, because only options already in
                // Opcoes receive the API client.
                foreach (var opcaoPedidoEcommerce in Pesquisa.Opcoes.OfType<OpcaoPedidoEcommerce>())
                    opcaoPedidoEcommerce.SetarEcommerceService(_apiEcommerce);

                #endregion
            }
            catch (Exception ex)
            {
                ex.ShowLastException();
            }
        }

        #endregion

        #region Propriedades de Controle

        /// <summary>
        /// Always true; no code path hides printing.
        /// </summary>
        public bool ImprimirVisivel => true;

        #endregion

        #region Comandos

        public ICommand AtualizarCommand { get; set; }
        public ICommand ImprimirCommand { get; set; }
        public ICommand ExecutarAcaoCommand { get; set; }
        public ICommand CancelarCommand { get; set; }
        public ICommand GerarDavCommand { get; set; }
        public ICommand AdicionarCodigoRastreamentoCommand { get; set; }
        public ICommand<PedidoEcommerceViewModel> AnexarNfeCommand { get; set; }

        #endregion

        
      
        
        #region Funcoes protegidas sobrescritas

        /// <summary>
        /// A navigation parameter "Identificador" that holds a non-empty string becomes the search
        /// text and runs the search at once. A missing or non-string value gives null through "as",
        /// so the search step is skipped and only the base handling runs.
        /// </summary>
        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            var numeroPedido = navigationParameters["Identificador"] as string;
            if (!string.IsNullOrEmpty(numeroPedido))
            {
                Pesquisa.Contexto.Informacao = numeroPedido;
                Pesquisa.Contexto.PesquisarCommand.Execute(1);
            }
            
            base.OnParametroInformado(sender, navigationParameters);
        }

        #endregion

        #region Funcoes privadas

        /// <summary>
        /// Loads the full DTO of the selected order through the module service, builds the order
        /// report from it and hands it to the print service. Because the method is async void, any
        /// failure is shown here, since no caller could observe it.
        /// </summary>
        private async void Imprimir()
        {
            try
            {
                var dto = await _service.Canal((IPedidoEcommerceModuleService service) => service.ObterDto(Itens.Selecionado.Dto));
                var relatorio = new Reports.ImpressoPedidoEcommerce(dto);
                var relatorioPedido = await relatorio.ObterRelatorio() as IViewModelItemImprimirRelatorio;
                _impressaoRelatorioService.ImprimirRelatorio(relatorioPedido);
            }
            catch (Exception ex)
            {
                ex.ShowLastException();
            }
        }

        /// <summary>
        /// Reruns the current search with the same argument 1 that the navigation handler uses.
        /// </summary>
        private void Atualizar()
        {
            Pesquisa.Contexto.PesquisarCommand.Execute(1);
        }

      

        /// <summary>
        /// Stores ProximoStatus as the pending status, then runs the confirm-and-put flow with the
        /// lowercased Acao as the verb in the prompt. The notification holding the order number and
        /// the user name is published once ExecutarPut returns, and that return also happens when
        /// the user answers No.
        /// </summary>
        private async Task ExecutarAcao(PedidoEcommerceViewModel pedidoEcommerceViewModel)
        {
            pedidoEcommerceViewModel.SetarStatusAtualizacao(pedidoEcommerceViewModel.ProximoStatus);

            await ExecutarPut(pedidoEcommerceViewModel.Acao.ToLower(), pedidoEcommerceViewModel);

            _eventPublisher.Publish(new NotificacaoAtendidaRequest(pedidoEcommerceViewModel.Dto.numero, DadosSistema.NomeUsuario));
        }

        /// <summary>
        /// Requires a row and a non-empty next status, so an order with no further step cannot be
        /// advanced.
        /// </summary>
        private bool PodeExecutarAcao(PedidoEcommerceViewModel pedidoEcommerceViewModel)
        {
            return pedidoEcommerceViewModel.IsNotNull() && !string.IsNullOrEmpty(pedidoEcommerceViewModel.ProximoStatus);
        }

        /// <summary>
        /// Same put flow as ExecutarAcao, but the target status is fixed to "Cancelado" and no
        /// notification is published.
        /// </summary>
        private async Task Cancelar(PedidoEcommerceViewModel pedidoEcommerceViewModel)
        {
            pedidoEcommerceViewModel.SetarStatusAtualizacao("Cancelado");

            await ExecutarPut("cancelar", pedidoEcommerceViewModel);
        }

        /// <summary>
        /// Exact, case-sensitive comparison: only a status of exactly "Cancelado" disables the
        /// command.
        /// </summary>
        private bool PodeCancelar(PedidoEcommerceViewModel pedidoEcommerceViewModel)
        {
            return pedidoEcommerceViewModel.IsNotNull() && pedidoEcommerceViewModel.Dto.status != "Cancelado";
        }

        /// <summary>
        /// Asks a yes/no question built from the verb, for example acao "cancelar" and number 1234
        /// give "Deseja cancelar o pedido '1234'?". Nothing is sent unless the answer is Yes. The
        /// loader is hidden in the continuation on both outcomes. Faults are shown there, so
        /// awaiting the continuation does not rethrow the Put exception.
        /// </summary>
        private async Task ExecutarPut(string acao, PedidoEcommerceViewModel pedidoEcommerceViewModel)
        {
            if (DialogoFactory.MostrarDialogoSimNao($"Deseja {acao} o pedido '{pedidoEcommerceViewModel.Dto.numero}'?") !=
                MessageBoxResult.Yes)
                return;

            LoaderProcessoService.MostrarLoader("Processando...");
            await _apiEcommerce.Put(pedidoEcommerceViewModel.Dto)
                .ContinueWith(task =>
                {
                    LoaderProcessoService.EsconderLoader();

                    if (task.IsFaulted)

                    {
                        task.Exception.ShowLastException();
                    }
                    else
                    {
                        // The continuation does not run on the UI thread, so the list update and
                        // the dialogs that follow are marshalled back through ThreadPrincipal.
                        ThreadPrincipal.Executar(() =>
                        {
                            // The row is replaced with the view model that AtualizarStatus returns
                            // from the API result, and only then is a DAV offered.
                            Itens.Atualizar(pedidoEcommerceViewModel.AtualizarStatus(task.Result));

                            // Works on Itens.Selecionado and not on the order just sent, so the
                            // DAV prompt appears only if the selected row now passes PodeGerarDav,
                            // for example after an action that made it "Confirmado".
                            GerarDavPedidoConfirmado();
                        });
                    }
                });
        }

        /// <summary>
        /// Lets the synchronous UI callback above start the async DAV flow. Leaving when
        /// PodeGerarDav is false avoids a prompt that the command itself would not allow.
        /// </summary>
        private async void GerarDavPedidoConfirmado()
        {
            if (!PodeGerarDav(Itens.Selecionado))
                return;
            
            await GerarDav(Itens.Selecionado);
        }

        /// <summary>
        /// After a Yes, the order is projected to the module DTO and the server creates the
        /// movement. On success, a non-empty server message is shown first, and then the view
        /// navigates to the outgoing movement list with "PesquisarDav" carrying the created
        /// movement DTO so that it can be looked up there.
        /// </summary>
        private async Task GerarDav(PedidoEcommerceViewModel pedidoEcommerceViewModel)
        {
            if (DialogoFactory.MostrarDialogoSimNao($"Deseja gerar o DAV do pedido '{pedidoEcommerceViewModel.Dto.numero}'?") !=
                MessageBoxResult.Yes)
                return;

            LoaderProcessoService.MostrarLoader("Processando...");
            await _service.Canal((IPedidoEcommerceModuleService service) => service.CriarMovimentacaoDto(PedidoEcommerceProjection.ProjectedAsDto(pedidoEcommerceViewModel.Dto)))
                .ContinueWith(task =>
                {
                    LoaderProcessoService.EsconderLoader();

                    if (task.IsFaulted)

                    {
                        task.Exception.ShowLastException();
                    }
                    else
                    {
                        ThreadPrincipal.Executar(() =>
                        {
                            if (!string.IsNullOrEmpty(task.Result.Mensagem))
                            {
                                DialogoFactory.MostrarDialogoConfirma(task.Result.Mensagem);
                            }

                            // The navigation callback is empty; nothing depends on the navigation
                            // result.
                            Navegar("MovimentacaoSaidaListaView",
                                r =>
                                {
                                    
                                },
                                new NavigationParameters {{"PesquisarDav", task.Result.MovimentacaoDto}});                            
                        });
                    }
                });
        }

        /// <summary>
        /// All three conditions must hold: the status is exactly "Confirmado", the user has the
        /// ManterDav permission on MovimentacaoSaida, and either one of the three listed functions
        /// is allowed or additional module 121 is present.
        /// </summary>
        private bool PodeGerarDav(PedidoEcommerceViewModel pedidoEcommerceViewModel)
        {
            return pedidoEcommerceViewModel.IsNotNull() && pedidoEcommerceViewModel.Dto.status == "Confirmado" &&

                DadosSistema.VerificarPermissao<MovimentacaoSaida, ManterDav>()

                && (DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria)) ||

                    DadosSistema.ContemModuloAdicional(121))
                ;
        }


        /// <summary>
        /// Enabled only for a valid selection that has no tracking code yet, so a code can be set
        /// once through this command.
        /// </summary>
        private bool PodeAdicionarCodigoRastreamento()
        {
            return Itens.IsNotNull() && Itens.SelecionadoValido &&
                   string.IsNullOrEmpty(Itens.Selecionado.Dto.codigo_rastreamento);
        }

        /// <summary>
        /// The entered text is written straight into the selected row's DTO before the Put, so the
        /// row already holds it while the request is in progress. An OK with empty input still
        /// sends an empty code. The continuation hides the loader and, on success, refreshes the
        /// row on the UI thread.
        /// </summary>
        private async Task AdicionarCodigoRastreamento()
        {
            var codigoRastreamento = "";
            if (DialogoFactory.MostrarDialogoEntradaString(ref codigoRastreamento, "Código de rastreamento",
                "Informe o código de rastreamento do pedido") == MessageBoxResult.OK)
            {
                

                var dto = Itens.Selecionado.Dto;
                dto.codigo_rastreamento = codigoRastreamento;

                await _apiEcommerce.Put(dto)
                    .ContinueWith(task =>
                    {
                        LoaderProcessoService.EsconderLoader();

                        if (task.IsFaulted)

                        {
                            task.Exception.ShowLastException();
                        }
                        else
                        {
                            ThreadPrincipal.Executar(() => Itens.Atualizar(dto));
                        }
                    });
            }
        }

        /// <summary>
        /// NFe attachment is offered only for orders whose status is exactly "Confirmado".
        /// </summary>
        private bool PodeAnexarNfe(PedidoEcommerceViewModel arg)
        {
            return arg.IsNotNull() && arg.Dto.status == "Confirmado";
        }

        /// <summary>
        /// Not awaited: the command returns at once and the rest runs in the continuation. On both
        /// branches the loader is hidden on the UI thread, either directly after a fault or in the
        /// finally block, which also runs when the user cancels the file choice.
        /// </summary>
        private void AnexarNfe(PedidoEcommerceViewModel pedidoEcommerceViewModel)
        {
            LoaderProcessoService.MostrarLoader("Processando...");
            _service.Canal((IPedidoEcommerceModuleService service) => service.ObterXmlNFe(pedidoEcommerceViewModel.Dto.numero))
                            .ContinueWith(task =>
                                {
                                    if (task.IsFaulted)

                                    {
                                        ThreadPrincipal.Executar(() =>
                                        {
                                            LoaderProcessoService.EsconderLoader();
                                            task.Exception.ShowLastException();
                                        });
                                    }
                                    else
                                    {
                                        // Runs on the UI thread because it may open a file dialog
                                        // and build a report. Its errors, including an invalid
                                        // XML, are caught and shown inside the lambda itself.
                                        ThreadPrincipal.Executar(async () =>
                                        {
                                            try
                                            {
                                                var xmlContent = task.Result;

                                                // An empty XML from the server falls back to letting
                                                // the user pick the file by hand.
                                                if (string.IsNullOrEmpty(xmlContent))
                                                {
                                                    xmlContent = CarregarArquivoXmlNfe();
                                                }

                                                // Still empty means the dialog was cancelled;
                                                // returning here skips the PDF and the post, and the
                                                // finally block hides the loader.
                                                if (string.IsNullOrEmpty(xmlContent))
                                                    return;

                                                var pdfContent = ObterPdfContent(xmlContent);

                                                await _apiEcommerce
                                                    .Post(CriarObjetoUpdateNfe(pedidoEcommerceViewModel, xmlContent, pdfContent));

                                            }
                                            catch (Exception ex)
                                            {
                                                ex.ShowLastException();
                                            }
                                            finally
                                            {
                                                LoaderProcessoService.EsconderLoader();
                                            }

                                        });
                                    }
                                }
                            );
        }

        /// <summary>
        /// Returns an empty string when the dialog is not confirmed, which the caller treats as a
        /// request to stop. A confirmed file is read whole as text, with the StreamReader encoding
        /// detection (UTF-8 unless a byte order mark says otherwise).
        /// </summary>
        private static string CarregarArquivoXmlNfe()
        {
            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.InitialDirectory = "C:\\";
                openFileDialog.Filter = "Arquivo procNFe (*.xml)|*.xml";
                openFileDialog.RestoreDirectory = true;

                if (openFileDialog.ShowDialog() != DialogResult.OK)
                {
                    return string.Empty;
                }                

                using (var stream = new StreamReader(openFileDialog.OpenFile()))
                {
                    return stream.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Renders the DANFE into an in-memory stream and returns the PDF bytes; an XML that cannot
        /// be parsed throws before anything is written.
        /// </summary>
        private byte[] ObterPdfContent(string xmlContent)
        {
            using (var stream = new MemoryStream())
            {
                ObterImpressoDocumentoFiscalEletronico(xmlContent).ExportToPdf(stream);

                return stream.ToArray();
            }
        }

        /// <summary>
        /// Builds the update payload from the order id and two base64 fields: the PDF bytes as they
        /// are, and the XML re-encoded as UTF-8 first, so "&lt;a/&gt;" becomes bytes 3C 61 2F 3E
        /// and then "PGEvPg==".
        /// </summary>
        private static PedidoUpdateNfe CriarObjetoUpdateNfe(PedidoEcommerceViewModel obj, string xmlContent, byte[] pdfContent)
        {
            return PedidoUpdateNfe.Criar()
               .Comid_pedido(obj.Dto.id)
               .Compdf_nfe(Convert.ToBase64String(pdfContent))
               .Comxml_nfe(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(xmlContent)))
               ;
        }

        /// <summary>
        /// Parses the procNFe XML, picks a DANFE layout from the print type, configures it with the
        /// logged-in company's data and the output settings, and returns the processed report. Any
        /// exception in these steps, whether from parsing, a missing node or report processing, is
        /// replaced by a single generic message, and the original error is dropped.
        /// </summary>
        private XtraReport ObterImpressoDocumentoFiscalEletronico(string xmlContent)
        {
            try
            {
                var objConvertido = HelperXml.StringXmlToObject(xmlContent, typeof(NFeProc)).To<NFeProc>();

                IRelatorio relatorio;

                // Any print type other than 1 picks the landscape layout; 1 picks portrait. For
                // example, tpImp 2 gives RelatorioDanfePaisagem.
                if (objConvertido.NFe.InfNFe.Ide.tpImp != 1)
                {
                    relatorio = new RelatorioDanfePaisagem()
                                .ComNfeProc(objConvertido)
                                .ComCpfCnpj(DadosSistema.EmpresaLogada.CpfCnpj)
                                .ComImagem(DadosSistema.EmpresaLogada.Imagem)
                                .ComImagemMarcaAgua(DadosSistema.EmpresaLogada.ImagemMarcaAgua)
                                .ComTransparenciaMarcaAgua(DadosSistema.EmpresaLogada.TransparenciaMarcaAgua)
                                .ComMargemEsquerdaImpressoraNaoFiscalDanfeNfe(DadosSistema.MargemEsquerdaImpressoraNaoFiscalDanfeNfe)
                                .ComMargemSuperiorImpressoraNaoFiscalDanfeNfe(DadosSistema.MargemSuperiorImpressoraNaoFiscalDanfeNfe)
                                .ComImprimirItemResumidoDanfeNfe(DadosSistema.ImprimirItemResumidoDanfeNfe)
                                .ComCasasDecimaisQuantidade(DadosSistema.ConfiguracaoDto.Geral.CasasDecimaisQuantidade.Valor)
                                .ComImprimirCodigoBarrasItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirCodigoBarrasItemDanfeNfe.Valor)
                                .ComImprimirFcpItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirFcpItemDanfeNfe.Valor)
                                .ComImprimirStItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirStItemDanfeNfe.Valor)
                                .ComImprimirUnidadeQuantidadeTributariaItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirUnidadeQuantidadeTributariaItemDanfeNfe.Valor)
                                .ComImprimirNumeroEItemPedidoCompraItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirNumeroEItemPedidoCompraItemDanfeNfe.Valor)
                                .ComSuprimirTotaisReformaTributariaDanfeNfe(DadosSistema.SuprimirTotaisReformaTributariaDanfeNfe);
                }
                else
                {
                    // The portrait builder also takes the option that shows the receipt signature
                    // and date on all pages; the landscape builder above does not receive it.
                    relatorio = new RelatorioDanfeRetrato()
                                .ComNfeProc(objConvertido)
                                .ComCpfCnpj(DadosSistema.EmpresaLogada.CpfCnpj)
                                .ComImagem(DadosSistema.EmpresaLogada.Imagem)
                                .ComImagemMarcaAgua(DadosSistema.EmpresaLogada.ImagemMarcaAgua)
                                .ComTransparenciaMarcaAgua(DadosSistema.EmpresaLogada.TransparenciaMarcaAgua)
                                .ComMargemEsquerdaImpressoraNaoFiscalDanfeNfe(DadosSistema.MargemEsquerdaImpressoraNaoFiscalDanfeNfe)
                                .ComMargemSuperiorImpressoraNaoFiscalDanfeNfe(DadosSistema.MargemSuperiorImpressoraNaoFiscalDanfeNfe)
                                .ComExibirAssinaturaDataRecebimentoTodasPaginase(DadosSistema.ConfiguracaoDto.Saida.ExibirAssinaturaDataRecebimentoTodasPaginas.Valor)
                                .ComImprimirItemResumidoDanfeNfe(DadosSistema.ImprimirItemResumidoDanfeNfe)
                                .ComCasasDecimaisQuantidade(DadosSistema.ConfiguracaoDto.Geral.CasasDecimaisQuantidade.Valor)
                                .ComImprimirCodigoBarrasItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirCodigoBarrasItemDanfeNfe.Valor)
                                .ComImprimirFcpItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirFcpItemDanfeNfe.Valor)
                                .ComImprimirStItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirStItemDanfeNfe.Valor)
                                .ComImprimirUnidadeQuantidadeTributariaItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirUnidadeQuantidadeTributariaItemDanfeNfe.Valor)
                                .ComImprimirNumeroEItemPedidoCompraItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirNumeroEItemPedidoCompraItemDanfeNfe.Valor)
                                .ComSuprimirTotaisReformaTributariaDanfeNfe(DadosSistema.SuprimirTotaisReformaTributariaDanfeNfe);
                }

                return relatorio.Processar();
            }
            catch (Exception)
            {
                throw new Exception("O arquivo selecionado não é um procNFe válido.");
            }
        }
        #endregion
    }
}
