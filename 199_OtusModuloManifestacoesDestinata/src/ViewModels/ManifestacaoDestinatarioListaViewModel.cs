/*
 * View model for a selectable list of recipient manifestations of electronic invoices (NF-e) that
 * runs remote service calls on the selected item and updates the list with the results. It loads
 * the list, adds a new situation to an item's history, prints a DANFE from the authorized invoice
 * XML, checks an item's situation and whether its note is already registered, resets the NSU
 * sequence, and opens a report view. Importing is a two-step flow.
 * ImportarXmlNFeParaNotaFiscalCompra writes the XML to disk, subscribes to
 * GravouRelacaoProdutoFornecedorEvent and navigates to the product–supplier relation view. When
 * that event arrives, ObterMovimentacaoImportacaoXmlNFe drops the subscription, turns the file
 * into a movement and opens the purchase invoice form. Service results come back on continuations,
 * and list changes are sent through ThreadPrincipal.Executar.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Arquivo;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Icones;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfePaisagem;
using MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfeRetrato;
using MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfeSimplificado;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Events;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;
using System.IO;
using System.Diagnostics;

namespace Otus.Modulo.ManifestacoesDestinatario.ViewModels
{
    /// <summary>
    /// Typed over the manifestation DTO, its per-item view model and ManifestacaoDestinatario;
    /// Itens, Resolucao, NavigationService and Navegar come from ListaSelecaoBase.
    /// </summary>
    public class ManifestacaoDestinatarioListaViewModel : ListaSelecaoBase<ManifestacaoDestinatarioDto, ManifestacaoDestinatarioViewModel, ManifestacaoDestinatario>
    {
        /// <summary>
        /// Channel for the remote module services; Canal runs a lambda against the requested
        /// service contract and returns its result.
        /// </summary>
        private readonly IWService _service;
        private readonly INotificacao _notificacao;
        private readonly IEventPublisher _eventPublisher;
        /// <summary>
        /// Subscription that lives only between starting an import and receiving
        /// GravouRelacaoProdutoFornecedorEvent; it is replaced on each new import, disposed by the
        /// handler on first delivery, and disposed again in Dispose.
        /// </summary>
        private IDisposable _gravouRelacaoProdutoFornecedorDisposable;
        /// <summary>
        /// Set true by MostrarLoader and false by EsconderLoader; ConsultarSituacao and
        /// VerificarNotaJaLancada call LoaderProcessoService directly and do not change it.
        /// </summary>
        private bool _executando;

        /// <summary>
        /// Supplies the client-side non-fiscal printer margins, which only the simplified DANFE
        /// layout uses.
        /// </summary>
        private readonly IConfiguracaoClientService _configuracaoClientService;
        protected readonly INotificacao Notificacao;

        /// <summary>
        /// The three visibility properties have no backing fields and are recomputed from
        /// Itens.Selecionado, so a change of selection must raise them again; every other property
        /// name returns early.
        /// </summary>
        private void SelecionadoOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (!e.PropertyName.Equals(nameof(Itens.Selecionado)))
            {
                return;
            }

            RaisePropertyChanged(() => ConsultarSituacaoVisivel);
            RaisePropertyChanged(() => VerificarNotaJaLancadaVisivel);
            RaisePropertyChanged(() => ExibirOpcaoMaisNasAcoesItemLista);
        }

        /// <summary>
        /// Builds the DANFE, then prints it straight to the configured DANFE printer
        /// NumeroCopiasDanfeNfe times, or shows a preview dialog when no printer is set or it is
        /// "Nenhuma". With a copy count of 0, the document is generated but nothing is printed.
        /// </summary>
        protected async Task Imprimir()
        {
            var report = await ObterImpressoDocumentoFiscalEletronico();

            if (HelperObject.IsNotNull(Infraestrutura.Models.DadosSistema.ImpressoraNaoFiscalDanfeNfe)
                && Infraestrutura.Models.DadosSistema.ImpressoraNaoFiscalDanfeNfe != "Nenhuma")
            {
                report.PrinterName = Infraestrutura.Models.DadosSistema.ImpressoraNaoFiscalDanfeNfe;
                // The document is generated once before the loop, so each Print call sends the
                // same rendered pages and does not rebuild the report.
                report.CreateDocument();
                for (var i = 0; i < Infraestrutura.Models.DadosSistema.NumeroCopiasDanfeNfe; i++)
                {
                    report.Print();
                }

            }
            else
            {
                report.ShowPreviewDialog();
            }
        }

        /// <summary>
        /// Takes the last history entry, in list order, whose situation is ManifestacaoAutorizada,
        /// deserializes its XML into NFeProc, and chooses the layout from ide.tpImp. A value of 1
        /// gives portrait, 3 gives simplified, and any other value, such as 2, gives landscape. All
        /// settings are read from DadosSistema when the method runs.
        /// </summary>
        private async Task<XtraReport> ObterImpressoDocumentoFiscalEletronico()
        {
            var nfeProc = HelperObject.To<NFeProc>(HelperXml.StringXmlToObject(Itens.Selecionado.Dto.Historicos.LastOrDefault(x => x.Situacao.Codigo.Equals((int)Infraestrutura.Models.SituacaoManifestacaoDestinatario.Enum.ManifestacaoAutorizada))?.ArquivoXmlNFe, typeof(NFeProc)));

            IRelatorio danfe;

            // tpImp 1 selects the portrait layout; this is the only branch that also passes the
            // option to show the receipt signature and date on every page.
            if (nfeProc.NFe.InfNFe.Ide.tpImp == 1)
            {
                danfe = new RelatorioDanfeRetrato()
                    .ComNfeProc(nfeProc)
                        .ComCpfCnpj(Infraestrutura.Models.DadosSistema.EmpresaLogada.CpfCnpj)
                    .ComImagem(Infraestrutura.Models.DadosSistema.EmpresaLogada.Imagem)
                    .ComImagemMarcaAgua(Infraestrutura.Models.DadosSistema.EmpresaLogada.ImagemMarcaAgua)
                    .ComTransparenciaMarcaAgua(Infraestrutura.Models.DadosSistema.EmpresaLogada.TransparenciaMarcaAgua)
                    .ComMargemEsquerdaImpressoraNaoFiscalDanfeNfe(Infraestrutura.Models.DadosSistema.MargemEsquerdaImpressoraNaoFiscalDanfeNfe)
                    .ComMargemSuperiorImpressoraNaoFiscalDanfeNfe(Infraestrutura.Models.DadosSistema.MargemSuperiorImpressoraNaoFiscalDanfeNfe)
                    .ComExibirAssinaturaDataRecebimentoTodasPaginase(Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Saida.ExibirAssinaturaDataRecebimentoTodasPaginas.Valor)
                    .ComImprimirItemResumidoDanfeNfe(Infraestrutura.Models.DadosSistema.ImprimirItemResumidoDanfeNfe)
                    .ComCasasDecimaisQuantidade(Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Geral.CasasDecimaisQuantidade.Valor)
                    .ComImprimirCodigoBarrasItemDanfeNfe(Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Saida.ImprimirCodigoBarrasItemDanfeNfe.Valor)
                    .ComImprimirFcpItemDanfeNfe(Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Saida.ImprimirFcpItemDanfeNfe.Valor)
                    .ComImprimirStItemDanfeNfe(Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Saida.ImprimirStItemDanfeNfe.Valor)
                    .ComImprimirUnidadeQuantidadeTributariaItemDanfeNfe(Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Saida.ImprimirUnidadeQuantidadeTributariaItemDanfeNfe.Valor)
                    .ComImprimirNumeroEItemPedidoCompraItemDanfeNfe(Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Saida.ImprimirNumeroEItemPedidoCompraItemDanfeNfe.Valor)
                    .ComSuprimirTotaisReformaTributariaDanfeNfe(Infraestrutura.Models.DadosSistema.SuprimirTotaisReformaTributariaDanfeNfe);
            }
            else if (nfeProc.NFe.InfNFe.Ide.tpImp == 3)
            {
                // The simplified layout gets margins from the client configuration, not from the
                // DadosSistema DANFE margins, and takes no company logo, watermark or per-item
                // print options.
                danfe = new RelatorioDanfeSimplificado()
                    .ComNfeProc(nfeProc)
                    .ComCasasDecimaisQuantidade(Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Geral.CasasDecimaisQuantidade.Valor)
                    .ComMargemEsquerda(_configuracaoClientService.ObterConfiguracao().ImpressoraNaoFiscal.RetornarMargemEsquerda())
                    .ComMargemSuperior(_configuracaoClientService.ObterConfiguracao().ImpressoraNaoFiscal.RetornarMargemSuperior())
                    .ComSuprimirTotaisReformaTributariaDanfeNfe(Infraestrutura.Models.DadosSistema.SuprimirTotaisReformaTributariaDanfeNfe);
            }
            else
            {
                // The fallback for every tpImp other than 1 and 3 builds the landscape layout with
                // the same options as portrait, except the receipt-signature option.
                danfe = new RelatorioDanfePaisagem()
                    .ComNfeProc(nfeProc)
                        .ComCpfCnpj(Infraestrutura.Models.DadosSistema.EmpresaLogada.CpfCnpj)
                    .ComImagem(Infraestrutura.Models.DadosSistema.EmpresaLogada.Imagem)
                    .ComImagemMarcaAgua(Infraestrutura.Models.DadosSistema.EmpresaLogada.ImagemMarcaAgua)
                    .ComTransparenciaMarcaAgua(Infraestrutura.Models.DadosSistema.EmpresaLogada.TransparenciaMarcaAgua)
                    .ComMargemEsquerdaImpressoraNaoFiscalDanfeNfe(Infraestrutura.Models.DadosSistema.MargemEsquerdaImpressoraNaoFiscalDanfeNfe)
                    .ComMargemSuperiorImpressoraNaoFiscalDanfeNfe(Infraestrutura.Models.DadosSistema.MargemSuperiorImpressoraNaoFiscalDanfeNfe)
                    .ComImprimirItemResumidoDanfeNfe(Infraestrutura.Models.DadosSistema.ImprimirItemResumidoDanfeNfe)
                    .ComCasasDecimaisQuantidade(Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Geral.CasasDecimaisQuantidade.Valor)
                    .ComImprimirCodigoBarrasItemDanfeNfe(Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Saida.ImprimirCodigoBarrasItemDanfeNfe.Valor)
                    .ComImprimirFcpItemDanfeNfe(Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Saida.ImprimirFcpItemDanfeNfe.Valor)
                    .ComImprimirStItemDanfeNfe(Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Saida.ImprimirStItemDanfeNfe.Valor)
                    .ComImprimirUnidadeQuantidadeTributariaItemDanfeNfe(Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Saida.ImprimirUnidadeQuantidadeTributariaItemDanfeNfe.Valor)
                    .ComImprimirNumeroEItemPedidoCompraItemDanfeNfe(Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Saida.ImprimirNumeroEItemPedidoCompraItemDanfeNfe.Valor)
                    .ComSuprimirTotaisReformaTributariaDanfeNfe(Infraestrutura.Models.DadosSistema.SuprimirTotaisReformaTributariaDanfeNfe);
            }

            // Report processing runs on a thread-pool task so rendering does not block the
            // caller's thread; the awaited result is the finished XtraReport.
            return await Task.Factory.StartNew(() => danfe.Processar());
        }

        /// <summary>
        /// True only when a selected item exists and at least one of its history entries is
        /// authorized and has non-empty XML. A null at any step of the chain makes the comparison
        /// with true false.
        /// </summary>
        private bool PodeImprimir()
        {
            return Itens?.Selecionado?.Dto?.Historicos?.Any(x => x.Situacao.Codigo.Equals((int)Infraestrutura.Models.SituacaoManifestacaoDestinatario.Enum.ManifestacaoAutorizada) && !string.IsNullOrEmpty(x.ArquivoXmlNFe)) == true;
        }

        /// <summary>
        /// Shows the loader, requests all documents, and in the continuation hides the loader and
        /// either reports the fault or replaces the list contents on the main thread.
        /// </summary>
        private async Task ConsultarDocumentos()
        {
            MostrarLoader("Consultando documentos...");

            await this._service.Canal<IManifestacaoDestinatarioModuleService, Task<System.Collections.Generic.IEnumerable<ManifestacaoDestinatarioDto>>>(x => x.ConsultarDocumentos())
            .ContinueWith((task) =>
            {
                EsconderLoader();

                // On failure, the current list is left as it was and only the exception is shown.
                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception);
                    return;
                }

                var manifestacoesDestinatario = task.Result;
                ThreadPrincipal.Executar(() =>
                {
                    // The list is cleared before adding so the result replaces the old rows and
                    // does not append duplicates; the first record is then selected.
                    Itens.Limpar();
                    Itens.Adicionar(manifestacoesDestinatario);
                    Itens.PosicionarPrimeiroRegistro();
                });
            });
        }

        private void MostrarLoader(string mensagem = "Processando...")
        {
            _executando = true;
            LoaderProcessoService.MostrarLoader(mensagem);
        }

        private void EsconderLoader()
        {
            _executando = false;
            LoaderProcessoService.EsconderLoader();
        }

        /// <summary>
        /// The command parameter must be a SituacaoManifestacaoDestinatarioDto; anything else,
        /// including null, returns with no call. Only OperacaoNaoRealizada asks for a
        /// justification. Cancelling that dialog aborts before the loader is shown, while an empty
        /// text is accepted and sent as an empty observation.
        /// </summary>
        private async Task AdicionarSituacao(object obj)
        {
            try
            {
                var situacaoDto = obj as SituacaoManifestacaoDestinatarioDto;
                if (HelperObject.IsNull(situacaoDto))
                    return;

                var observacao = string.Empty;

                if (situacaoDto.Codigo.Equals((int)Infraestrutura.Models.SituacaoManifestacaoDestinatario.Enum.OperacaoNaoRealizada) &&
                    DialogoFactory.MostrarDialogoEntradaString(ref observacao, "Observação", "Informe a justificativa", new Pergunta(),
                    capsLockAtivo: false, chkVoltarAdicionar: false, documentoMoeda: false,
                    valorSelecionado: null, valoresDecimais: false, aceitaIsNullOrEmpty: true) !=
                    MessageBoxResult.OK)
                    return;

                MostrarLoader();
                // Sends a new history record that references the selected item's Id; the service
                // returns the whole updated manifestation, which then replaces the row.
                await _service.Canal<IManifestacaoDestinatarioModuleService, Task<ManifestacaoDestinatarioDto>>(service => service.AdicionarHistoricoAsync(new HistoricoManifestacaoDestinatarioDto()
                {
                    ManifestacaoDestinatarioReferencia = Itens.Selecionado.Dto.Id,
                    Situacao = situacaoDto,
                    Observacao = HelperString.ToStringEmptyWhenNull(observacao)
                })).ContinueWith((task) =>
                {
                    EsconderLoader();
                    ThreadPrincipal.Executar(() =>
                    {
                        if (task.IsFaulted)
                        {
                            HelperException.ShowLastException(task.Exception);
                            return;
                        }

                        var manifestacaoDestinatarioDto = task.Result;
                        Itens.Atualizar(manifestacaoDestinatarioDto);
                        // Atualizar may change the row, so the selection is restored by matching
                        // the returned item's access key.
                        Itens.Posicionar(i => i.Dto.ChaveAcesso.Equals(manifestacaoDestinatarioDto.ChaveAcesso));

                        // The notification reads the observation from the item's current Historico
                        // after the update, not from the text the user typed.
                        _notificacao.MostrarNotificacao($"Manifestação do destinatário: " + $"{Itens.Selecionado.Dto.ChaveAcesso} - " +
                                                        $"{Itens.Selecionado.Dto.Historico.Observacao}");


                        // When the update leaves the item with an authorized entry that has XML,
                        // the user is offered an immediate import; answering Yes starts
                        // ImportarXmlNFeParaNotaFiscalCompra from the main-thread callback.
                        if (Itens.Selecionado.Dto.Historicos.Any(x => x.Situacao.Codigo.Equals((int)Infraestrutura.Models.SituacaoManifestacaoDestinatario.Enum.ManifestacaoAutorizada) && !string.IsNullOrEmpty(x.ArquivoXmlNFe)))
                        {
                            if (DialogoFactory.MostrarDialogoSimNao("Deseja importar o xml da NFe para a nota fiscal de compra?") ==
                                MessageBoxResult.Yes)
                            {
                                ImportarXmlNFeParaNotaFiscalCompra();
                            }
                        }
                    });
                });
            }
            catch (Exception exception)
            {
                // Service faults are reported inside the continuation, so this block handles
                // exceptions that escape the awaited chain; it hides the loader, which may already
                // be hidden, and shows only the message.
                EsconderLoader();
                DialogoFactory.MostrarDialogoConfirma(exception.Message);
            }
        }

        /// <summary>
        /// The order matters: the old subscription is dropped and a new one is made before
        /// navigating, so the event raised when the relation view saves reaches
        /// ObterMovimentacaoImportacaoXmlNFe exactly once. The window is maximized for the relation
        /// view, and the VoltarAction passed to it restores the size.
        /// </summary>
        protected virtual void ImportarXmlNFeParaNotaFiscalCompra()
        {
            MostrarLoader("Importando xml...");
            // Without disposing first, starting a second import before the first event arrived
            // would leave two subscriptions, and the handler would run twice.
            _gravouRelacaoProdutoFornecedorDisposable?.Dispose();
            _gravouRelacaoProdutoFornecedorDisposable = _eventPublisher.GetEvent<GravouRelacaoProdutoFornecedorEvent>().Subscribe(ObterMovimentacaoImportacaoXmlNFe);
            // Uses the same last-authorized-entry rule as printing; the value passed below as
            // CaminhoXml is the file path returned by CriarXml, not the XML text.
            var conteudoXml = CriarXml(Itens.Selecionado.Dto.Historicos.LastOrDefault(x => x.Situacao.Codigo.Equals((int)Infraestrutura.Models.SituacaoManifestacaoDestinatario.Enum.ManifestacaoAutorizada))?.ArquivoXmlNFe, Itens.Selecionado.Dto.ChaveAcesso);
            HelperObject.To<ResolucaoBase>(Resolucao).Maximizar();
            var parameters = new NavigationParameters
            {
                {"ID", Guid.NewGuid().ToString() },
                {"CaminhoXml", conteudoXml},
                {"Resolucao", Resolucao},
                {
                    "VoltarAction", new Action(() =>
                    {
                        HelperObject.To<ResolucaoBase>(Resolucao).Restaurar();
                    })
                }
            };
            // The navigation callback ignores its result; the flow continues only when the
            // relation view raises the event.
            NavigationService.Region.RequestNavigate("RelacaoProdutoFornecedorFichaView", result =>
            {

            }, parameters);
        }

        /// <summary>
        /// Event handler, so it is async void and its exceptions do not reach any caller. It
        /// disposes the subscription before doing anything else so later events are ignored. It
        /// then reads the file named in the event, sends the bytes to obtain a MovimentacaoDto, and
        /// opens the purchase invoice form with it. A successful navigation switches the list state
        /// to adding.
        /// </summary>
        private async void ObterMovimentacaoImportacaoXmlNFe(GravouRelacaoProdutoFornecedorEvent @event)
        {
            MostrarLoader("Gerando nota de compra...");
            _gravouRelacaoProdutoFornecedorDisposable.Dispose();
            await _service.Canal<IImportacaoXmlModuleService, Task<MovimentacaoDto>>(service => service.ObterMovimentacaoImportacaoXmlNFe(File.ReadAllBytes(@event.CaminhoArquivoXml)))
            .ContinueWith(task =>
            {
                EsconderLoader();
                ThreadPrincipal.Executar(() =>
                {
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                        return;
                    }

                    var movimentacaoDto = task.Result;
                    Navegar("NotaFiscalCompraFichaAdicionarView", navigationResult =>
                    {
                        if (navigationResult.Result == true)
                            Itens.Estado.AlterarAdicao();
                    }, new NavigationParameters { { "MovimentacaoDto", movimentacaoDto } });
                });
            });
        }

        /// <summary>
        /// Writes the XML under the executable's folder as
        /// DFe\ManifestacaoDestinatario\&lt;chaveAcesso&gt;.xml and returns that full path. The
        /// folder is created on first use. For example, the key "123" running from C:\App gives
        /// C:\App\DFe\ManifestacaoDestinatario\123.xml.
        /// </summary>
        private string CriarXml(string conteudoXml, string chaveAcesso)
        {
            // Based on the running process's main module, so the path does not depend on the
            // current working directory.
            var diretorioExecucaoAssembly = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
            var diretorioArquivostemp = Path.Combine("DFe", "ManifestacaoDestinatario");
            var diretorioArquivosPdf = Path.Combine(diretorioExecucaoAssembly, diretorioArquivostemp);

            if (!Directory.Exists(diretorioArquivosPdf))
            {
                Directory.CreateDirectory(diretorioArquivosPdf);
            }

            string caminhoArquivoXml = Path.Combine(diretorioArquivosPdf, $"{chaveAcesso}.xml");

            HelperXml.CriarArquivoXml(conteudoXml, caminhoArquivoXml);

            return caminhoArquivoXml;
        }

        /// <summary>
        /// Uses the same condition as PodeImprimir and also requires that the XML has not been
        /// imported yet. The second operand runs only when the first is true, which already
        /// requires that Selecionado and Dto are not null.
        /// </summary>
        private bool PodeImportar()
        {
            return Itens?.Selecionado?.Dto?.Historicos?.Any(x => x.Situacao.Codigo.Equals((int)Infraestrutura.Models.SituacaoManifestacaoDestinatario.Enum.ManifestacaoAutorizada) && !string.IsNullOrEmpty(x.ArquivoXmlNFe)) == true
                   && Itens?.Selecionado.Dto.XmlImportado == false;
        }

        /// <summary>
        /// Sends the item's Id, its access key, the number read from the key's first two
        /// characters, and the logged company's CPF/CNPJ. The returned DTO replaces the row. The
        /// finally block hides the loader whether the call succeeds or fails.
        /// </summary>
        private async Task ConsultarSituacao()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Consultando situação...");
                // CopiarTexto(key, 0, 2, true) takes the first two characters and ToInt converts
                // them; a key starting with "35" sends 35. In the NF-e access-key layout these
                // digits are the state (UF) code.
                var manifestacaoDestinatario = await _service.Canal<IManifestacaoDestinatarioModuleService, Task<ManifestacaoDestinatarioDto>>(service =>
                    service.ConsultarSituacao(Itens.Selecionado.Dto.Id, Itens.Selecionado.Dto.ChaveAcesso, HelperString.ToInt(HelperString.CopiarTexto(Itens.Selecionado.Dto.ChaveAcesso, 0, 2, true)), Infraestrutura.Models.DadosSistema.EmpresaLogada.CpfCnpj)
                );
                Itens.Atualizar(manifestacaoDestinatario);
            }
            catch (Exception exception)
            {
                DialogoFactory.MostrarDialogoConfirma(exception.Message);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// False only when the selected item's situation code is 9; with no selection the
        /// comparison is null != 9, so it returns true.
        /// </summary>
        private bool PodeConsultarSituacao()
        {
            return Itens?.Selecionado?.Dto?.Situacao.Codigo != 9;
        }

        /// <summary>
        /// Bound visibility that is recomputed each time SelecionadoOnPropertyChanged raises it
        /// after a selection change.
        /// </summary>
        public bool ConsultarSituacaoVisivel => PodeConsultarSituacao();

        /// <summary>
        /// Asks the service whether a note with the selected access key is already registered and
        /// replaces the row with the returned DTO, so flags such as XmlImportado are updated.
        /// </summary>
        private async Task VerificarNotaJaLancada()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Verificando nota já lançada...");
                var manifestacaoDestinatario = await _service.Canal<IManifestacaoDestinatarioModuleService, Task<ManifestacaoDestinatarioDto>>(service =>
                    service.VerificarNotaJaCadastradaPorChaveAcesso(Itens?.Selecionado?.Dto?.ChaveAcesso)
                );
                Itens.Atualizar(manifestacaoDestinatario);
            }
            catch (Exception exception)
            {
                DialogoFactory.MostrarDialogoConfirma(exception.Message);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// True only when the situation code is not 9 and XmlImportado is exactly false. For
        /// example, code 9 gives false, code 1 with XmlImportado true gives false, and no selection
        /// gives null == false, which is false.
        /// </summary>
        private bool PodeVerificarNotaJaLancada()
        {
            if (Itens?.Selecionado?.Dto?.Situacao?.Codigo != 9)
            {
                return Itens?.Selecionado?.Dto?.XmlImportado == false;
            }

            return false;
        }

        public bool VerificarNotaJaLancadaVisivel => PodeVerificarNotaJaLancada();

        /// <summary>
        /// Exits silently when the user lacks the PermitirZerarNsuNfe permission. The call is
        /// synchronous through DadosSistema.GetService rather than _service, and the success
        /// notification appears only if it does not throw.
        /// </summary>
        private void ZerarNsu()
        {
            if (Infraestrutura.Models.DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MelriRa.Infrastructure.Crosscutting.Module.ManifestacaoDestinatario, PermitirZerarNsuNfe>() == null)
                return;

            try
            {
                Infraestrutura.Models.DadosSistema.GetService().Canal<IManifestacaoDestinatarioModuleService>(service =>
                {
                    service.ZerarNsuNfe();
                });
                _notificacao.MostrarNotificacao("Sequência de NSU zerada com sucesso!");
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Maximizes the window and opens the report view for this module; the VoltarAction
        /// restores the window size on return.
        /// </summary>
        private void Visualizar()
        {
            HelperObject.To<ResolucaoBase>(Resolucao).Maximizar();
            var parameters = new NavigationParameters();
            parameters.Add("ItemModuloCreator", (int)ItemModulo.ManifestacoesDestinatario);
            parameters.Add("VoltarAction", new Action(() =>
            {
                HelperObject.To<ResolucaoBase>(Resolucao).Restaurar();
            }));
            Navegar("RelatorioFichaView", navigationResult =>
            {
            }, parameters);
        }

        /// <summary>
        /// Requires the report permission, one of the two administrator roles, and that the list is
        /// not in selection mode (PodeSelecionar false).
        /// </summary>
        private bool PodeVisualizar()
        {
            return Infraestrutura.Models.DadosSistema.VerificarPermissao<MelriRa.Infrastructure.Crosscutting.Module.ManifestacaoDestinatario, VisualizarRelatorio>() &&
                   Infraestrutura.Models.DadosSistema.PodeExecutarFuncao(typeof(Administrador),typeof(AdministradorIndustria)) &&
                   !PodeSelecionar();
        }

        /// <summary>
        /// Hidden rather than Collapsed, so the "more" action keeps its layout space when neither
        /// situation check nor registration check applies.
        /// </summary>
        public Visibility ExibirOpcaoMaisNasAcoesItemLista
        {
            get
            {
                if (!ConsultarSituacaoVisivel && !VerificarNotaJaLancadaVisivel)
                    return Visibility.Hidden;
                return Visibility.Visible;
            }
        }

        public ICommand ConsultarDocumentosCommand { get; set; }
        public ICommand AdicionarSituacaoCommand { get; set; }
        public ICommand ImprimirCommand { get; set; }
        public ICommand ImportarCommand { get; set; }
        public ICommand ConsultarSituacaoCommand { get; set; }
        public ICommand VerificarNotaJaLancadaCommand { get; set; }
        public ICommand ZerarNsuCommand { get; set; }
        public ICommand VisualizarRelatorioCommand { get; set; }

        /// <summary>
        /// The base is disposed first; the import subscription is then released so a pending import
        /// cannot call back into a disposed view model.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            _gravouRelacaoProdutoFornecedorDisposable?.Dispose();
        }
    }
}
