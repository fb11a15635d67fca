/*
 * Drives a list of recipient-manifestation records: it loads them from a remote service, records a
 * new situation on the selected record, and prints or imports the CT-e XML stored in that record's
 * history entry with situation code 3. It can also check whether the selected CT-e was already
 * entered, and reset the NSU sequence on the server. Remote calls go through a channel with a
 * service contract, and their continuations hide the loader and push list changes onto the main
 * thread through ThreadPrincipal.Executar. The Pode* predicates and the visibility properties are
 * computed from the selected item, so a change of "Selecionado" has to re-raise their
 * notifications.
 */
namespace Otus.Modulo.ManifestacoesDestinatarioCte.ViewModels
{
    using DevExpress.XtraReports.UI;
    using MelriRa.Application.Main.Dto.Movimentacoes;
    using MelriRa.Distributed.Wcf.Base;
    using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes;
    using MelriRa.Infrastructure.Crosscutting.Extension;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Icones;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Logger;
    using MelriRa.Infrastructure.Crosscutting.Module;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Right;
    using MelriRa.Infrastructure.Crosscutting.ViewModel;
    using Otus.Infraestrutura.Dialogos;
    using Otus.Infraestrutura.Models;
    using Otus.Infraestrutura.Reports.Dacte.DacteRetrato;
    using Otus.Infraestrutura.ViewModels;
    using Otus.Infraestrutura.ViewModels.EntradasModulo;
    using Otus.Infraestrutura.Wcf;
    using Otus.Modulo.ManifestacoesDestinatarioCte.Validators;
    using Otus.Modulo.ManifestacoesDestinatarioCte.Views;
    using Prism.Regions;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// The third type argument is also the module type passed to the permission check in ZerarNsu.
    /// </summary>
    public class ManifestacaoDestinatarioCteListaViewModel : ListaSelecaoBase<ManifestacaoDestinatarioCteDto, ManifestacaoDestinatarioCteViewModel, ManifestacaoDestinatarioCte>
    {
        #region Variaveis

        /// <summary>
        /// ConsultarDocumentos, AdicionarSituacao, ImportarXmlCteParaCtrc and VerificarCteJaLancado
        /// open their channels here; ZerarNsu uses DadosSistema.GetService() instead.
        /// </summary>
        private readonly IWService _service;
        private readonly INotificacao _notificacao;

        /// <summary>
        /// Set to true by MostrarLoader and back to false by EsconderLoader. VerificarCteJaLancado
        /// calls LoaderProcessoService directly, so it leaves this flag as it is.
        /// </summary>
        private bool _executando;

        #endregion

        #region Propriedades

        /// <summary>
        /// Computed on every read with no backing field, so bindings see a new value only when
        /// SelecionadoOnPropertyChanged raises it.
        /// </summary>
        public bool VerificarCteJaLancadoVisivel => PodeVerificarCteJaLancado();

        public Visibility ExibirOpcaoMaisNasAcoesItemLista
        {
            get
            {
                if (!VerificarCteJaLancadoVisivel)
                {
                    // In WPF, Hidden keeps the element's layout space, so the row's action area
                    // does not shift when the option disappears.
                    return Visibility.Hidden;
                }

                return Visibility.Visible;
            }
        }
        
        public ICommand ConsultarDocumentosCommand { get; set; }

        public ICommand AdicionarSituacaoCommand { get; set; }

        public ICommand ImprimirCommand { get; set; }

        public ICommand ImportarCommand { get; set; }

        public ICommand VerificarCteJaLancadoCommand { get; set; }

        public ICommand ZerarNsuCommand { get; set; }

        #endregion

        #region Metodos

        private void SelecionadoOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a change of the selection matters; every other property name is ignored.
            if (!e.PropertyName.Equals("Selecionado"))
            {
                return;
            }

            // Both properties derive from the selected item, so both are raised together to
            // refresh any bound visibility.
            this.RaisePropertyChanged(() => this.VerificarCteJaLancadoVisivel);
            this.RaisePropertyChanged(() => this.ExibirOpcaoMaisNasAcoesItemLista);
        }

        protected async Task Imprimir()
        {
            var report = await this.ObterImpressoDocumentoFiscalEletronico();
            // A printer is used only when one is configured and its name is not "Nenhuma";
            // otherwise the report opens in a preview dialog.
            if (HelperObject.IsNotNull(DadosSistema.ImpressoraNaoFiscalDanfeNfe) && DadosSistema.ImpressoraNaoFiscalDanfeNfe != "Nenhuma")
            {
                report.PrinterName = DadosSistema.ImpressoraNaoFiscalDanfeNfe;
                // The pages are generated once before the loop, and each iteration then sends one
                // copy. With NumeroCopiasDanfeNfe at 0 or below, nothing is printed.
                report.CreateDocument();
                for (int i = 0; i < DadosSistema.NumeroCopiasDanfeNfe; i++)
                {
                    report.Print();
                }
            }
            else
            {
                report.ShowPreviewDialog();
            }
        }

        private async Task<XtraReport> ObterImpressoDocumentoFiscalEletronico()
        {
            // Takes the most recent history entry with situation code 3. If there is none,
            // conteudoXml is null.
            var conteudoXml = this.Itens.Selecionado.Dto.Historicos.LastOrDefault(x => x.Situacao.Codigo.Equals(3))?.ArquivoXmlCTe;
            var cteProc = HelperObject.To<CTeProc>(HelperXml.StringXmlToObject(conteudoXml, typeof(CTeProc)));

            var dacte = new RelatorioDacteRetrato(cteProc, 0);
            // Processar runs on a thread-pool task, so awaiting it does not block the caller while
            // the report is built.
            return await Task.Factory.StartNew(() => dacte.Processar());
        }

        private bool PodeImprimir()
        {
            // The null-conditional chain yields null when there is no list, selection, DTO or
            // history, and `== true` turns that into false.
            var arquivoExiste = this.Itens?.Selecionado?.Dto?.Historicos?.Any(x => x.Situacao.Codigo.Equals(3) && !string.IsNullOrEmpty(x.ArquivoXmlCTe));
            return arquivoExiste == true;
        }

        private async Task ConsultarDocumentos()
        {
            this.MostrarLoader("Consultando documentos...");

            // The continuation hides the loader on whatever thread completes the task. On a fault,
            // the exception is shown and the current list is left untouched.
            await this._service.Canal((IManifestacaoDestinatarioCteModuleService x) => x.ConsultarDocumentos()).ContinueWith(task =>
            {
                this.EsconderLoader();

                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception);
                    return;
                }

                var manifestacoesDestinatario = task.Result;
                ThreadPrincipal.Executar(() =>
                {
                    // On success, the list is replaced wholesale on the main thread and the first
                    // record becomes selected.
                    this.Itens.Limpar();
                    this.Itens.Adicionar(manifestacoesDestinatario);
                    this.Itens.PosicionarPrimeiroRegistro();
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

        private async Task AdicionarSituacao(object obj)
        {
            try
            {
                // The command parameter must be a situation DTO; anything else, including null,
                // returns silently before any loader appears.
                var situacaoDto = obj as SituacaoManifestacaoDestinatarioCteDto;
                if (HelperObject.IsNull(situacaoDto))
                {
                    return;
                }

                var observacao = string.Empty;
                // Situations with code 1 or 2 require a justification, and cancelling the dialog
                // aborts before anything is sent. All other codes send an empty observation.
                if (situacaoDto.Codigo.Equals(1) || situacaoDto.Codigo.Equals(2))
                {
                    if (DialogoFactory.MostrarDialogoEntradaString(ref observacao,
                            "Observação", "Informe a justificativa", new Pergunta(), false, false, false, null, false, true) != MessageBoxResult.OK)
                    {
                        return;
                    }
                }

                this.MostrarLoader("Processando...");

                // The protocol number comes from the latest code-3 history entry and is null when
                // none exists. A null observation is sent as an empty string.
                await this._service.Canal((IManifestacaoDestinatarioCteModuleService service) => service.AdicionarHistoricoAsync(new HistoricoManifestacaoDestinatarioCteDto
                {
                    ManifestacaoDestinatarioReferencia = this.Itens.Selecionado.Dto.Id,
                    Situacao = situacaoDto,
                    NumeroProtocolo = this.Itens.Selecionado.Dto.Historicos?.LastOrDefault(x => x.Situacao.Codigo.Equals(3))?.NumeroProtocolo,
                    Observacao = HelperString.ToStringEmptyWhenNull(observacao)
                })).ContinueWith((Action<Task<ManifestacaoDestinatarioCteDto>>)(task =>
                {
                    EsconderLoader();

                    // Here the fault check also runs on the main thread, so the error dialog and
                    // the list update share the UI context.
                    ThreadPrincipal.Executar(() =>
                    {
                        if (task.IsFaulted)
                        {
                            HelperException.ShowLastException(task.Exception);
                            return;
                        }

                        var manifestacaoDestinatarioDto = task.Result;
                        // The returned DTO replaces the matching item. Repositioning by access key
                        // then keeps the selection on the record that was just updated.
                        this.Itens.Atualizar(manifestacaoDestinatarioDto);
                        this.Itens.Posicionar(i => i.Dto.ChaveAcesso.Equals(manifestacaoDestinatarioDto.ChaveAcesso));

                        _notificacao.MostrarNotificacao($"Manifestação do destinatário: " +
                                                        $"{this.Itens.Selecionado.Dto.ChaveAcesso} - {this.Itens.Selecionado.Dto.Historico.Observacao}");
                    });
                }));
            }
            catch (Exception ex)
            {
                // Exceptions that escape the dialog, the channel call or the awaited continuation
                // end here. The loader is hidden first so the message is not covered.
                this.EsconderLoader();
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
            }
        }

        /// <summary>
        /// The stored XML is written to disk, read back as bytes and sent to the import service.
        /// The resulting CTRC movement then opens in the add-form view.
        /// </summary>
        protected async void ImportarXmlCteParaCtrc()
        {
            this.MostrarLoader("Importando xml...");
            var arquivo = this.CriarXml(
                this.Itens.Selecionado.Dto.Historicos.LastOrDefault(x => x.Situacao.Codigo.Equals(3))?.ArquivoXmlCTe, this.Itens.Selecionado.Dto.ChaveAcesso);

            if (string.IsNullOrWhiteSpace(arquivo))
            {
                return;
            }

            // The bytes are read from the file CriarXml just wrote, so the service receives
            // exactly what was saved on disk.
            var arquivoCte = File.ReadAllBytes(arquivo);
            await this._service.Canal((IImportacaoXmlModuleService service) => service.ObterMovimentacaoCtrcImportacaoXml(arquivoCte)).ContinueWith(task =>
            {
                this.EsconderLoader();

                ThreadPrincipal.Executar(() =>
                {
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                        return;
                    }

                    var movimentacaoCtrcDto = task.Result;
                    this.Navegar("MovimentacaoCtrcFichaAdicionarView", (navigationResult) =>
                    {
                        // The list switches to addition state only when the navigation reports
                        // success.
                        if (navigationResult.Result == true)
                        {
                            this.Itens.Estado.AlterarAdicao();
                        }
                    }, new NavigationParameters { { "MovimentacaoCtrcDto", movimentacaoCtrcDto } });
                });
            });
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // The parameter key matches the one ImportarXmlCteParaCtrc passes, so returning with a
            // CTRC movement triggers a fresh check of the selected CT-e.
            var movimentacaoCtrc = navigationParameters["MovimentacaoCtrcDto"] as MovimentacaoCtrcDto;
            if (movimentacaoCtrc != null)
            {
                // The check is queued on the main thread before the base class handles the
                // parameters.
                ThreadPrincipal.Executar(async () => await this.VerificarCteJaLancado());
            }

            base.OnParametroInformado(sender, navigationParameters);
        }

        private string CriarXml(string conteudoXml, string chaveAcesso)
        {
            // The file goes under the executable's folder. For example, the access key ABC gives
            // <exe dir>\DFe\ManifestacaoDestinatarioCte\ABC.xml, and the folder is created on
            // first use.
            var pathExecutavel = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
            var pathDfe = Path.Combine("DFe", "ManifestacaoDestinatarioCte");
            var pathXml = Path.Combine(pathExecutavel, pathDfe);
            if (!Directory.Exists(pathXml))
            {
                Directory.CreateDirectory(pathXml);
            }

            var pathXmlArquivo = Path.Combine(pathXml, $"{chaveAcesso}.xml");
            HelperXml.CriarArquivoXml(conteudoXml, pathXmlArquivo);
            return pathXmlArquivo;
        }

        private bool PodeImportar()
        {
            var arquivoExiste = this.Itens?.Selecionado?.Dto?.Historicos?.Any(x => x.Situacao.Codigo.Equals(3) && !string.IsNullOrEmpty(x.ArquivoXmlCTe));
            // Import needs a code-3 entry with non-empty XML and a selected record whose
            // XmlImportado is false.
            return (arquivoExiste.HasValue && arquivoExiste.Value) && this.Itens?.Selecionado.Dto.XmlImportado == false;
        }

        private async Task VerificarCteJaLancado()
        {
            try
            {
                // The loader service is called directly, so _executando is not touched. The
                // finally block hides the loader on success and on failure.
                Otus.Infraestrutura.Models.LoaderProcessoService.MostrarLoader("Verificando CT-e já lançado...");

                var manifestacaoDestinatario =
                    await this._service.Canal((IManifestacaoDestinatarioCteModuleService service) => service.VerificarCteJaCadastradoPorChaveAcesso(this.Itens?.Selecionado?.Dto?.ChaveAcesso));
                // The refreshed DTO replaces the matching list item, which can change XmlImportado
                // and with it the visibility properties.
                this.Itens.Atualizar(manifestacaoDestinatario);
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
            }
            finally
            {
                Otus.Infraestrutura.Models.LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Comparing with false makes any null along the chain count as not allowed.
        /// </summary>
        private bool PodeVerificarCteJaLancado() => this.Itens?.Selecionado?.Dto?.XmlImportado == false;

        private void ZerarNsu()
        {
            // A null result from the permission check stops the reset without any message.
            if (DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<ManifestacaoDestinatarioCte, PermitirZerarNsuNfe>() == null)
            {
                return;
            }

            try
            {
                // The call is synchronous, so the success notification appears only if the service
                // call returned without throwing.
                DadosSistema.GetService().Canal((IManifestacaoDestinatarioCteModuleService service) =>
                {
                    service.ZerarNsuNfe();
                });

                this._notificacao.MostrarNotificacao("Sequência de NSU zerada com sucesso!");
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        #endregion
    }
}
