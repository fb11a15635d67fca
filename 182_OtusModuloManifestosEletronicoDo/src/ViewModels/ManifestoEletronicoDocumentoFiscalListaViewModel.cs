/*
 * Drives the list screen for electronic transport manifests (MDF-e). It gates and runs per-row
 * actions: transmitting, cancelling, closing, printing the DAMDFE, querying status, duplicating,
 * rebuilding the XML, and sharing by e-mail or WhatsApp. Most actions read the row selected in
 * Itens and call the module service through _service.Canal. Those that change the record write the
 * returned DTO back with Posicionar followed by Atualizar. Success is judged by the situation code
 * the service returns, and a mismatch becomes an exception whose message is the latest history
 * observation. The *Visivel properties mirror selection-based predicates and are re-raised
 * whenever the selected row changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.XtraReports.UI;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.ManifestosEletronicoDocumentoFiscal.Reports.Damdfe;
using Otus.Modulo.ManifestosEletronicoDocumentoFiscal.Reports.Damdfe.Contingencia;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Email;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces.EnvioEmail;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp.Classes;
using MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail;
using Prism.Regions;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    /// <summary>
    /// Specializes the generic reference list with the MDF-e DTO, its item view model and its
    /// module service. The base constructor receives the injected filter and the names of the views
    /// used to add and to update a record.
    /// </summary>
    public class ManifestoEletronicoDocumentoFiscalListaViewModel
        : ListaReferencia<ManifestoEletronicoDocumentoFiscalDto, ManifestoEletronicoDocumentoFiscalViewModel, IManifestoEletronicoDocumentoFiscalModuleService, MelriRa.Infrastructure.Crosscutting.Module.ManifestoEletronicoDocumentoFiscal>
    {
        /// <summary>
        /// Extracts a 44-digit access key and a numeric protocol from text shaped like "[chMDFe...:
        /// key] [NroProtocolo: number]". Any text between "chMDFe" and the colon is accepted,
        /// spaces around colons and between the brackets are allowed, and case is ignored. It is
        /// static and compiled, so one instance serves every list.
        /// </summary>
        private static readonly Regex RegexMdfeNaoEncerrado = new Regex(
            @"\[chMDFe[^:\]]*:\s*(?<chave>\d{44})\]\s*\[NroProtocolo\s*:\s*(?<protocolo>\d+)\]",
            RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Shows a non-modal message after successful payment, close, cancel and transmit
        /// operations, always with the history observation of the DTO the service returned.
        /// </summary>
        private readonly INotificacao _notificacao;

        /// <summary>
        /// Each command is paired with its can-execute predicate. The e-mail and WhatsApp commands
        /// share one predicate, so they enable and disable together.
        /// </summary>
        public ManifestoEletronicoDocumentoFiscalListaViewModel(
            ISessao sessao,
            IWService service,
            IEntityFiltroManifestoEletronicoDocumentoFiscal<ManifestoEletronicoDocumentoFiscalDto, IManifestoEletronicoDocumentoFiscalModuleService> filtro,
            INotificacao notificacao
        ) : base(sessao, "ManifestoEletronicoDocumentoFiscalFichaAdicionarView", "ManifestoEletronicoDocumentoFiscalFichaAtualizarView", service, filtro)
        {
            _notificacao = notificacao;

            VisualizarRelatorioCommand = new DelegateCommand(Visualizar, PodeVisualizar);
            TransmitirCommand = new AsyncCommand(Transmitir, PodeTransmitir);
            AdicionarSituacaoCommand = new AsyncCommand<SituacaoMovimentacaoDto>(AdicionarSituacao, PodeAdicionarSituacao);
            AdicionarCondutorCommand = new DelegateCommand(AdicionarCondutor, PodeAdicionarCondutor);
            ImprimirCommand = new AsyncCommand(Imprimir, PodeImprimir);
            ConsultarSituacaoCommand = new AsyncCommand(ConsultarSituacao, PodeConsultarSituacao);
            DuplicarMovimentacaoCommand = new AsyncCommand(DuplicarMovimentacao, PodeDuplicarMovimentacao);
            AdicionarPagamentoCommand = new DelegateCommand(AdicionarPagamento, PodeAdicionarPagamento);
            // No predicate is given, so this command is available even with no row selected.
            // EncerrarMdfeNaoCadastrado then navigates with a null key and protocol.
            EncerrarMdfeCommand = new DelegateCommand(EncerrarMdfeNaoCadastrado);
            EnviarEmailCommand = new AsyncCommand(EnviarEmail, PodeEnviarEmailCompartilharWhatsApp);
            CompartilharWhatsAppCommand = new AsyncCommand(CompartilharWhatsApp, PodeEnviarEmailCompartilharWhatsApp);
            RecriarXmlCommand = new DelegateCommand(RecriarXml, PodeRecriarXml);
        }

        /// <summary>
        /// Opens the close form, prefilled when the selected row's history observation matches
        /// RegexMdfeNaoEncerrado. With no selection, no observation or no match, both values stay
        /// null.
        /// </summary>
        private void EncerrarMdfeNaoCadastrado()
        {
            var selecionado = Itens?.ObterDtoItemSelecionado();

            string chave = null;
            string protocolo = null;

            var texto = selecionado?.Historico?.Observacao;

            if (!HelperString.IsNullOrEmpty(texto))
            {
                var match = RegexMdfeNaoEncerrado.Match(texto);
                if (match.Success)
                {
                    chave = match.Groups["chave"].Value;
                    protocolo = match.Groups["protocolo"].Value;
                }
            }

            // Both parameters are always passed, even when null, and the navigation callback does
            // nothing.
            Navegar("EncerrarMdfeFichaView", _ => { },
                new NavigationParameters
                {
                    { "ChaveAcessoNaoEncerrado", chave },
                    { "ProcotoloNaoEncerrado", protocolo }
                });
        }


        /// <summary>
        /// A payment can be added only to a valid selection whose situation resolves to the
        /// Concluido type. The same test gates AdicionarCondutor.
        /// </summary>
        private bool PodeAdicionarPagamento()
        {
            return Itens != null && Itens.SelecionadoValido && HelperObject.Is<Concluido>(SituacoesMovimentacao.ObterPorCodigo(this.Itens.Selecionado.Dto.Situacao.Codigo));
        }

        /// <summary>
        /// Opens the payment form as a selection-style navigation, passing the MDF-e Id and an
        /// "Evento" flag. The DTO the form hands back is delivered to
        /// EnviarEventoAdicionarPagamento.
        /// </summary>
        private void AdicionarPagamento()
        {
            var parametro = new SelecaoCommandParameter<ManifestoEletronicoDocumentoFiscalDto>(
                "PagamentoFichaView", EnviarEventoAdicionarPagamento, true);
            parametro.AdicionarParametro("Evento", true);
            parametro.AdicionarParametro("IdMDFe", this.Itens.Selecionado.Dto.Id);
            this.Navegar(parametro);
        }

        /// <summary>
        /// Replaces the row with the DTO returned by the payment form, shows its history
        /// observation, then gives focus back to the list.
        /// </summary>
        private void EnviarEventoAdicionarPagamento(ManifestoEletronicoDocumentoFiscalDto dto)
        {
            this.Itens.Atualizar(dto);
            _notificacao.MostrarNotificacao(dto.Historico.Observacao);
            RecuperarFoco();
        }

        /// <summary>
        /// Requires the view-report permission for this module, one of the two listed system
        /// functions, and a false result from the base class's PodeSelecionar. It does not look at
        /// the selection.
        /// </summary>
        private bool PodeVisualizar()
        {
            return
                DadosSistema.VerificarPermissao<MelriRa.Infrastructure.Crosscutting.Module.ManifestoEletronicoDocumentoFiscal, VisualizarRelatorio>() &&
                DadosSistema.PodeExecutarFuncao(typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.Administrador), typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.AdministradorIndustria)) &&
                !PodeSelecionar();
        }

        /// <summary>
        /// Maximizes the window before opening the report view and hands that view a VoltarAction
        /// that restores the window when invoked. The value 84 is passed through unchanged as
        /// ItemModuloCreator.
        /// </summary>
        private void Visualizar()
        {
            HelperObject.To<ResolucaoBase>(Resolucao).Maximizar();

            var navigationParameters = new NavigationParameters
            {
                { "ItemModuloCreator", 84 },
                { "VoltarAction", new Action(() => HelperObject.To<ResolucaoBase>(Resolucao).Restaurar()) }
            };
            this.Navegar("RelatorioFichaView", navigationResult =>
            {

            }, navigationParameters);
        }

        /// <summary>
        /// Situations resolving to Contingencia are fetched by Id and parsed as a bare MDFe for the
        /// contingency layout. All others are fetched by access key and parsed as an MDFeProc,
        /// which the portrait layout renders with the company data and the situation code. An empty
        /// DFe string raises an exception whose message points to the rebuild-XML shortcut, and
        /// every exception ends in a confirmation dialog.
        /// </summary>
        private async Task Imprimir()
        {
            try
            {
                if (HelperObject.Is<Contingencia>(SituacoesMovimentacao.ObterPorCodigo(this.Itens.Selecionado.Dto.Situacao.Codigo)))
                {
                    var retorno = await _service.Canal(service => service.ObterDamdfeParaImpressaoContingencia(this.Itens.Selecionado.Dto.Id));
                    if (HelperString.IsNullOrEmpty(retorno.DFe))
                        throw new Exception("XML não encontrado, utilize a opção 'Ctrl+Shift+C - Recriar XML'");
                    new DamdfeRetratoContingencia(HelperObject.To<MDFe>(HelperXml.StringXmlToObject(retorno.DFe, typeof(MDFe)))).Processar().ShowPreviewDialog();
                }
                else
                {
                    var retorno = await _service.Canal(service => service.ObterDamdfeParaImpressao(this.Itens.Selecionado.Dto.ChaveAcesso));
                    if (HelperString.IsNullOrEmpty(retorno.DFe))
                        throw new Exception("XML não encontrado, utilize a opção 'Ctrl+Shift+C - Recriar XML'");

                    new DamdfeRetrato(
                        HelperObject.To<MDFeProc>(
                            HelperXml.StringXmlToObject(retorno.DFe, typeof(MDFeProc))),
                            retorno.EmpresaDto,
                            Itens.Selecionado.Dto.Situacao.Codigo
                        ).Processar().ShowPreviewDialog();
                }
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
            }
        }

        /// <summary>
        /// Only a change of Itens.Selecionado matters here. The five visibility properties are
        /// computed on read from the selection, so the view keeps stale values unless they are
        /// re-raised.
        /// </summary>
        protected override void SelecionadoOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (!propertyChangedEventArgs.PropertyName.Equals(nameof(Itens.Selecionado))) return;
            RaisePropertyChanged(() => ConsultarSituacaoVisivel);
            RaisePropertyChanged(() => EnviarEmailVisivel);
            RaisePropertyChanged(() => CompartilharWhatsAppVisivel);
            RaisePropertyChanged(() => DuplicarMovimentacaoVisivel);
            RaisePropertyChanged(() => RecriarXmlVisivel);
        }

        /// <summary>
        /// The base rules are checked first, and the &amp;&amp; chain stops there when they fail,
        /// so the situation code is read only afterwards. Codes 17, 4 and 2 block editing; these
        /// are the codes EncerrarMdfe, CancelarMdfe and Transmitir require for success.
        /// </summary>
        public override bool PodeEditar()
        {
            return base.PodeEditar() &&
                   Itens.Selecionado.Dto.Situacao.Codigo != 17 &&
                   Itens.Selecionado.Dto.Situacao.Codigo != 4 &&
                   Itens.Selecionado.Dto.Situacao.Codigo != 2;
        }

        /// <summary>
        /// Printing is allowed only for situation codes 2, 14, 17 and 4. A missing list or an
        /// invalid selection gives false.
        /// </summary>
        private bool PodeImprimir()
        {
            if (Itens != null && Itens.SelecionadoValido)
            {
                var codigo = this.Itens.Selecionado.Dto.Situacao.Codigo;
                return codigo == 2 || codigo == 14 || codigo == 17 || codigo == 4;
            }
            return false;
        }

        /// <summary>
        /// Shown whenever a valid row is selected, matching the command's predicate.
        /// </summary>
        public bool ConsultarSituacaoVisivel => PodeConsultarSituacao();

        private bool PodeConsultarSituacao()
        {
            return Itens != null && Itens.SelecionadoValido;
        }

        /// <summary>
        /// Sends the selected DTO to the service and writes the returned DTO back: the list is
        /// positioned on the row with the returned Id, and that row is updated. A WCF
        /// FaultException goes to ShowLastException and anything else to a dialog, and the loader
        /// is hidden on every path.
        /// </summary>
        private async Task ConsultarSituacao()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Consultando situação...");

                var retorno = await _service.Canal(service => service.ConsultarSituacao(Itens.Selecionado.Dto));

                Itens.Posicionar(x => x.Dto.Id == retorno.Id);
                Itens.Atualizar(retorno);
            }
            catch (FaultException ex)
            {
                HelperException.ShowLastException(ex);
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Reloads the selected DTO through AtualizarDtoAsync, so Duplicar runs on the instance the
        /// service returned, not on the list row's own object. The add view then receives a new
        /// item view model built from that DTO via Activator.CreateInstance.
        /// </summary>
        private async Task DuplicarMovimentacao()
        {
            var dto = Itens.Selecionado.Dto;

            dto = await _service.Canal(service => service.AtualizarDtoAsync(dto));

            dto.Duplicar();

            Navegar("ManifestoEletronicoDocumentoFiscalFichaAdicionarView", navigationResult =>
            {
                // A true navigation result switches the list state to addition.
                if (navigationResult.Result == true)
                {
                    Itens.Estado.AlterarAdicao();
                }
            }, new NavigationParameters { { nameof(ManifestoEletronicoDocumentoFiscalViewModel), Activator.CreateInstance(typeof(ManifestoEletronicoDocumentoFiscalViewModel), dto) as IViewModelPrincipal } });
        }

        private bool PodeDuplicarMovimentacao()
        {
            return Itens != null && Itens.SelecionadoValido;
        }

        public bool DuplicarMovimentacaoVisivel => PodeDuplicarMovimentacao();

        private bool PodeAdicionarCondutor()
        {
            return Itens != null && Itens.SelecionadoValido && HelperObject.Is<Concluido>(SituacoesMovimentacao.ObterPorCodigo(this.Itens.Selecionado.Dto.Situacao.Codigo));
        }

        /// <summary>
        /// Opens the driver form with an IncluirCondutorViewModel built from the selected DTO and
        /// keyed by that type's name. A true result switches the list state to addition.
        /// </summary>
        private void AdicionarCondutor()
        {
            Navegar("IncluirCondutorFichaView", navigationResult =>
            {
                if (navigationResult.Result == true)
                {
                    Itens.Estado.AlterarAdicao();
                }
            }, new NavigationParameters { { typeof(IncluirCondutorViewModel).Name, Activator.CreateInstance(typeof(IncluirCondutorViewModel), Itens.Selecionado.Dto) as IViewModelPrincipal } });
        }

        private bool PodeAdicionarSituacao(SituacaoMovimentacaoDto arg)
        {
            return Itens.SelecionadoValido;
        }

        /// <summary>
        /// Only codes 4 and 17 do anything: 4 cancels and 17 closes, and any other code is ignored.
        /// Exceptions from either path, including those raised when the service returns an
        /// unexpected situation, go to ShowLastException. The loader is hidden in finally even when
        /// the user declined before it was shown.
        /// </summary>
        private async Task AdicionarSituacao(SituacaoMovimentacaoDto arg)
        {
            try
            {
                if (arg.Codigo == 4)
                {
                    await CancelarMdfe(Itens.Selecionado.Dto);
                }
                else if (arg.Codigo == 17)
                {
                    await EncerrarMdfe(Itens.Selecionado.Dto);
                }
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
        /// Asks for confirmation, then closes the MDF-e by access key and authorization protocol.
        /// The protocol comes from the first history entry whose situation code is 13.
        /// </summary>
        private async Task EncerrarMdfe(ManifestoEletronicoDocumentoFiscalDto dto)
        {
            if (DialogoFactory.MostrarDialogoSimNao($"Tem certeza que deseja encerrar o MDF-e número {dto.Numero}?", false) != MessageBoxResult.Yes)
                return;

            LoaderProcessoService.MostrarLoader("Encerrando...");

            var chaveAcesso = dto.ChaveAcesso;
            // When no such entry exists, the ?. chain also skips the extension call, so null is
            // sent rather than an empty string.
            var protocoloAutorizacao = dto.Historicos.FirstOrDefault(x => x.SituacaoMovimentacao.Codigo == 13)?.ProtocoloAutorizacao.ToStringEmptyWhenNull();

            var dtoAtualizado = await _service.Canal(service => service.Encerrar(chaveAcesso, protocoloAutorizacao));

            // The row is refreshed before the check below, so a failed close still shows the
            // returned situation in the list. A code other than 17 becomes an exception carrying
            // the history observation.
            Itens.Posicionar(x => x.Dto.Id == dtoAtualizado.Id);
            Itens.Atualizar(dtoAtualizado);

            if (dtoAtualizado.Situacao.Codigo != 17)
            {
                throw new Exception(dtoAtualizado.Historico.Observacao);
            }

            _notificacao.MostrarNotificacao(dtoAtualizado.Historico.Observacao);
        }

        /// <summary>
        /// Asks for confirmation and a justification, then cancels by Id. Success means the
        /// returned situation code is 4.
        /// </summary>
        private async Task CancelarMdfe(ManifestoEletronicoDocumentoFiscalDto dto)
        {
            if (DialogoFactory.MostrarDialogoSimNao($"Tem certeza que deseja cancelar o MDF-e número {dto.Numero}?", false) != MessageBoxResult.Yes)
            {
                return;
            }

            var justificativa = string.Empty;

            // The dialog's return value is not checked; whatever justificativa holds afterwards,
            // possibly still empty, is sent to CancelarAsync.
            DialogoFactory.MostrarDialogoEntradaString(
                    ref justificativa,
                    "Observação",
                    "Informe uma justificativa para cancelar o MDF-e selecionado.",
                    null,
                    false,
                    false,
                    true,
                    null,
                    false,
                    true
            );

            LoaderProcessoService.MostrarLoader("Cancelando...");

            var dtoAtualizado = await _service.Canal(service => service.CancelarAsync(dto.Id, justificativa));

            // As in EncerrarMdfe, the row is updated before the situation check, so the list
            // reflects the service's answer even when it is a failure.
            Itens.Posicionar(x => x.Dto.Id == dtoAtualizado.Id);
            Itens.Atualizar(dtoAtualizado);

            if (dtoAtualizado.Situacao.Codigo != 4)
            {
                throw new Exception(dtoAtualizado.Historico.Observacao);
            }

            _notificacao.MostrarNotificacao(dtoAtualizado.Historico.Observacao);
        }

        /// <summary>
        /// Transmission is allowed only for a valid selection whose situation object implements
        /// IPendente.
        /// </summary>
        private bool PodeTransmitir()
        {
            return Itens != null && Itens.SelecionadoValido && HelperObject.Is<IPendente>(SituacoesMovimentacao.ObterPorCodigo(this.Itens.Selecionado.Dto.Situacao.Codigo));
        }

        /// <summary>
        /// Sends the selected DTO, and the returned DTO replaces the row. Unless its situation code
        /// is 2, the history observation is raised as an error and shown through ShowLastException.
        /// </summary>
        private async Task Transmitir()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Efetivando...");

                var dto = await _service.Canal(service => service.TransmitirAsync(Itens.Selecionado.Dto));

                Itens.Posicionar(x => x.Dto.Id == dto.Id);
                Itens.Atualizar(dto);

                if (dto.Situacao.Codigo != 2)
                {
                    throw new Exception(dto.Historico.Observacao);
                }

                _notificacao.MostrarNotificacao(dto.Historico.Observacao);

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
        /// Builds both attachments on disk before sending. The XML goes to the year-month XML
        /// folder and the rendered DAMDFE PDF to the year-month PDF folder, both keyed by the
        /// logged company's tax id, with the year-month taken from the access key.
        /// </summary>
        protected async Task EnviarEmail()
        {
            try
            {
                var nomeArquivo = $"{Itens.Selecionado.Dto.ChaveAcesso}-procMDFe.xml";
                // D8 pads to eight digits, so number 123 yields "DAMDFe 00000123.pdf".
                var nomeArquivoDamdfe = $"DAMDFe {Itens.Selecionado.Dto.Numero,8:D8}.pdf";

                var geradorArquivos = new GeradorArquivos(DadosSistema.EmpresaLogada.CpfCnpj);
                var caminhoArquivo = Path.Combine(geradorArquivos.ObterPastaImpressosXmlAnoMes(TipoDocumento.Mdfe, geradorArquivos.ObterAnoMesPorChaveAcesso(Itens.Selecionado.Dto.ChaveAcesso)), nomeArquivo);
                var caminhoArquivoDamdfe = Path.Combine(geradorArquivos.ObterPastaImpressosPdfAnoMes(TipoDocumento.Mdfe, geradorArquivos.ObterAnoMesPorChaveAcesso(Itens.Selecionado.Dto.ChaveAcesso)), nomeArquivoDamdfe);

                var result = await _service.Canal(service => service.ObterDamdfeParaImpressao(Itens.Selecionado.Dto.ChaveAcesso));

                HelperXml.CriarArquivoXml(result.DFe, caminhoArquivo);

                new DamdfeRetrato(
                        HelperObject.To<MDFeProc>(
                            HelperXml.StringXmlToObject(result.DFe, typeof(MDFeProc))),
                            result.EmpresaDto,
                            Itens.Selecionado.Dto.Situacao.Codigo
                        )
                        .Processar()
                        .ExportToPdf(caminhoArquivoDamdfe);

                var anexos = new List<AnexoEmail>
                {
                    new AnexoEmail(caminhoArquivo, nomeArquivo),
                    new AnexoEmail(caminhoArquivoDamdfe, nomeArquivoDamdfe)
                };

                // The MDF-e e-mail template is loaded and its body tags are replaced in place, so
                // ObterEnvioEmailService later reads the substituted body.
                var configuracaoEmail = await _service.Canal<IConfiguracaoModuleService, Task<ConfiguracaoEmailDto>>(service => service.ObterConfiguracaoEmailMdfeAsync());
                ProcessarCorpoEmailCte(configuracaoEmail);

                // An empty recipient always makes ObterEnvioEmailService open the e-mail dialog.
                // This overload catches its own errors, so the catch below only sees failures
                // while building files or loading configuration.
                await EnviarEmail(configuracaoEmail, anexos, string.Empty);
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
            }
        }

        /// <summary>
        /// Substitutes the number, issue date and series tags in the template body. The number goes
        /// through ToStringLeftZero(9) and the date through FormatarData with the date-only format.
        /// It mutates the DTO passed in.
        /// </summary>
        private void ProcessarCorpoEmailCte(ConfiguracaoEmailDto configuracaoEmail)
        {
            configuracaoEmail.ModeloEmail.Corpo = configuracaoEmail.ModeloEmail.Corpo
                .Replace(TagEmailModeloDocumentoFiscalEletronico.NumeroNota.RetornarDescricao(), Itens.Selecionado.Dto.Numero.ToStringLeftZero(9))
                .Replace(TagEmailModeloDocumentoFiscalEletronico.DataHoraEmissao.RetornarDescricao(), Itens.Selecionado.Dto.DataHoraEmissao.FormatarData(FormatoData.Data))
                .Replace(TagEmailModeloDocumentoFiscalEletronico.SerieNota.RetornarDescricao(), Itens.Selecionado.Dto.Sequencia.Serie);
        }

        /// <summary>
        /// Registers the built factory as current, creates the service from it and sends. Success
        /// and any failure, including the abort exceptions thrown by ObterEnvioEmailService, end in
        /// a dialog. The service is disposed in finally, and the null check covers failures that
        /// happen before it exists.
        /// </summary>
        public async Task EnviarEmail(ConfiguracaoEmailDto configuracaoEmail, IEnumerable<AnexoEmail> anexos, string emailDestinatario)
        {
            IEnvioEmailService serviceEmail = null;
            try
            {
                EmailServiceFactory.SetCurrent(ObterEnvioEmailService(anexos, configuracaoEmail, emailDestinatario));
                serviceEmail = EmailServiceFactory.Create();
                await serviceEmail.Enviar();
                DialogoFactory.MostrarDialogoConfirma("E-mail enviado com sucesso!", false, HorizontalAlignment.Center);
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
            }
            finally
            {
                serviceEmail?.Dispose();
            }
        }

        /// <summary>
        /// Turns the configuration and attachments into a configured EnvioEmailServiceFactory. It
        /// throws when no template is set, or when the dialog is dismissed or leaves no recipient;
        /// those messages reach the user through EnviarEmail's catch.
        /// </summary>
        private EnvioEmailServiceFactory ObterEnvioEmailService(
            IEnumerable<AnexoEmail> anexos, ConfiguracaoEmailDto configuracaoEmail, string emailDestinatario)
        {
            if (HelperObject.Is<EmailModeloDtoNull>(configuracaoEmail.ModeloEmail))
                throw new Exception("Verifique as configurações de modelo de e-mail!");

            // A blind copy goes to the sending account only when EnviarCopiaRemetente is set;
            // otherwise an empty address is passed.
            var emailCopiaRemetente = configuracaoEmail.EnviarCopiaRemetente ? configuracaoEmail.UsuarioEmail : string.Empty;

            var email =
                new Email()
                    .ComAssunto(configuracaoEmail.ModeloEmail.Assunto)
                    .ComCorpo(configuracaoEmail.ModeloEmail.Corpo)
                    .ComEmailResposta(configuracaoEmail.ModeloEmail.EmailParaResposta)
                    .ComEmailDestinatario(emailDestinatario)
                    .ComAnexos(new Lista<AnexoEmail>(anexos));

            // The user reviews the e-mail in a dialog unless sending is automatic and a recipient
            // was already given. After confirming, an empty recipient on the Email object still
            // aborts the send.
            if (
                !configuracaoEmail.EnviarEmailAutomaticamente ||
                HelperIEnumerable.IsEmpty(emailDestinatario)
            )
            {
                var resultado = DialogoFactory.MostrarDialogoEmail(ref emailDestinatario, email, new Otus.Infraestrutura.Models.Icones.EnviarEmail());

                if (resultado != MessageBoxResult.OK)
                    throw new Exception("O e-mail não será enviado.");

                if (HelperString.IsNullOrEmpty(email.EmailDestinatario))
                    throw new Exception("O e-mail não será enviado. Destinatário não informado.");
            }

            // Sender, reply-to and blind copy all carry the logged company's name. Server, port,
            // password, SSL and certificate handling come straight from the configuration.
            var envioEmailServiceFactory =
                new EnvioEmailServiceFactory()
                .SetarServidorSmtp(configuracaoEmail.ServidorSmtp)
                .SetarAssunto(email.Assunto)
                .SetarEmailCopiaOculta(emailCopiaRemetente, DadosSistema.EmpresaLogada.Nome)
                .SetarEmailRemetenteParaResposta(email.EmailResposta, DadosSistema.EmpresaLogada.Nome)
                .SetarEmailRemetente(configuracaoEmail.UsuarioEmail, DadosSistema.EmpresaLogada.Nome)
                .AdicionarDestinatarios(email.EmailDestinatario, email.EmailDestinatario)
                .SetarMensagem(email.Corpo)
                .SetarPorta(configuracaoEmail.PortaEmail)
                .SetarSenha(configuracaoEmail.SenhaEmail)
                .SetarUsaSsl(configuracaoEmail.UsaSsl)
                .SetarIgnorarCertificadoInvalido(configuracaoEmail.IgnorarCertificadoInvalido);

            // Null attachments are skipped.
            foreach (var anexo in email.Anexos.Itens.Where(x => HelperObject.IsNotNull(x)))
                envioEmailServiceFactory.AdicionarAnexo(anexo.CaminhoArquivo, anexo.NomeArquivo);

            return envioEmailServiceFactory;
        }

        /// <summary>
        /// E-mail and WhatsApp sharing need a valid selection with situation code 2, the code
        /// Transmitir requires for success.
        /// </summary>
        private bool PodeEnviarEmailCompartilharWhatsApp()
        {
            return Itens != null && Itens.SelecionadoValido && Itens.Selecionado.Dto.Situacao.Codigo == 2;
        }

        /// <summary>
        /// Asks for the phone number, renders the DAMDFE PDF in memory from the printing data, and
        /// shares it with the configured WhatsApp message. Any failure ends in a confirmation
        /// dialog.
        /// </summary>
        private async Task CompartilharWhatsApp()
        {
            try
            {
                var telefone = RetornarNumeroWhatsAppDestinatario();

                var retorno = await _service.Canal(service => service.ObterDamdfeParaImpressao(Itens.Selecionado.Dto.ChaveAcesso));

                var arquivoPdf = RetornarArquivoEnvioPdf(retorno);

                var arquivos = new List<DadosArquivoFtp>();

                if (HelperObject.IsNotNull(arquivoPdf))
                    arquivos.Add(arquivoPdf);

                await CompartilharArquivosAsync(arquivos, telefone);

            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
            }
        }

        /// <summary>
        /// Returns the typed number only when the dialog ends with OK; otherwise it returns null.
        /// </summary>
        private string RetornarNumeroWhatsAppDestinatario()
        {
            var numero = string.Empty;

            return DialogoFactory.MostrarDialogoEntradaString(ref numero, "WhatsApp", "Informe o número do celular", null, false, false, true, numero, false, false) != MessageBoxResult.OK ? null : numero;
        }

        /// <summary>
        /// Renders the portrait DAMDFE into a MemoryStream and wraps the whole buffer as Base64 in
        /// a PDF file descriptor. The file name uses the same eight-digit padding as the e-mail
        /// attachment.
        /// </summary>
        private DadosArquivoFtp RetornarArquivoEnvioPdf(ImpressaoDFeDto impressaoDFeDto)
        {
            var nomeArquivo = $"DAMDFe {Itens.Selecionado.Dto.Numero,8:D8}.pdf";
            var damdfe = new DamdfeRetrato(
                    HelperObject.To<MDFeProc>(
                        HelperXml.StringXmlToObject(impressaoDFeDto.DFe, typeof(MDFeProc))),
                        impressaoDFeDto.EmpresaDto,
                        Itens.Selecionado.Dto.Situacao.Codigo
                    );

            var ms = new System.IO.MemoryStream();
            damdfe.Processar()
                  .ExportToPdf(ms);

            return DadosArquivoFtp.Criar()
                                  .ComArquivoEnvio(Objeto<ArquivoEnvio>.Criar
                                          .ComNomeArquivo(nomeArquivo)
                                          .ComArquivoBase64(Convert.ToBase64String(ms.ToArray())))
                                  .ComTipoArquivoWhatsApp(TipoArquivoWhatsApp.Pdf)
                                  .ComTipoArquivoCompartilhando("Manifesto eletrônico de documento fiscal (MDF-e)");
        }

        /// <summary>
        /// The message text is the auxiliary default when no MDF-e template reference is
        /// configured. Otherwise the template is fetched by reference, waiting synchronously on the
        /// call's Result.
        /// </summary>
        private async Task CompartilharArquivosAsync(IEnumerable<DadosArquivoFtp> arquivos, string telefone)
        {
            var mensagemWhatsApp = HelperString.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Saida.ModeloMensagemManifestoEletronicoDocumentoFiscal.Referencia)
                ? DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp?.Valor
                : DadosSistema.GetService().Canal<IMensagemWhatsappModeloModuleService, Task<MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo.MensagemWhatsappModeloDto>>(service => service.ObterPorReferencia(DadosSistema.ConfiguracaoDto?.Saida?.ModeloMensagemManifestoEletronicoDocumentoFiscal?.Referencia)).Result.Mensagem;

            await WhatsAppService.Criar()
                                 .ComProxy(DadosSistema.ObterProxy())
                                 .ComTelefone(telefone)
                                 .ComArquivos(arquivos)
                                 .ComMensagemWhatsApp(mensagemWhatsApp)
                                 .ComEnderecoServidor(DadosSistema.EnderecoServidorWhatsApp)
                                 .ComCpfCnpjEmitente(DadosSistema.EmpresaLogada.CpfCnpj)
                                 .Compartilhar()
                                 .ContinueWith(task =>
                                 {
                                     // In the continuation, a faulted task shows its exception. A
                                     // non-empty result string is shown as a message, and only an
                                     // empty result counts as success, naming the phone number.
                                     if (task.IsFaulted)
                                     {
                                         HelperException.ShowLastException(task.Exception);
                                         return;
                                     }

                                     if (!string.IsNullOrEmpty(task.Result))
                                     {
                                         DialogoFactory.MostrarDialogoConfirma(task.Result, false, HorizontalAlignment.Center);
                                         return;
                                     }

                                     DialogoFactory.MostrarDialogoConfirma($"Compartilhado com sucesso com: {telefone}", false, HorizontalAlignment.Center);
                                 });
        }

        public bool EnviarEmailVisivel => PodeEnviarEmailCompartilharWhatsApp();

        public bool CompartilharWhatsAppVisivel => PodeEnviarEmailCompartilharWhatsApp();

        /// <summary>
        /// Asks the service to rebuild the XML for the selected row; this is the step Imprimir's
        /// error message points to when no XML is found. A FaultException goes to
        /// ShowLastException, other errors to a dialog, and the loader is always hidden.
        /// </summary>
        private void RecriarXml()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Recriando XML...");

                _service.Canal(service => service.RecriarXml(Itens.Selecionado.Dto));

                DialogoFactory.MostrarDialogoConfirma("XMLs recriados com sucesso.", false, HorizontalAlignment.Center);
            }
            catch (FaultException fex)
            {
                HelperException.ShowLastException(fex);
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Allowed for any valid selection whose situation code is not 4.
        /// </summary>
        private bool PodeRecriarXml()
        {
            if (HelperObject.IsNotNull(Itens) &&
                Itens.SelecionadoValido)
            {
                return !Itens.Selecionado.Dto.Situacao.Codigo.Equals(4);
            }
            return false;
        }

        public bool RecriarXmlVisivel => PodeRecriarXml();

        /// <summary>
        /// Because || binds tighter than ?:, the whole OR chain is the condition: the menu is
        /// Visible if WhatsApp, duplicate, status query or XML rebuild is available. E-mail shares
        /// WhatsApp's predicate, so it is covered too.
        /// </summary>
        public Visibility ExibirOpcaoMaisNasAcoesItemLista =>
            CompartilharWhatsAppVisivel ||
            DuplicarMovimentacaoVisivel ||
            ConsultarSituacaoVisivel ||
            RecriarXmlVisivel ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// Assigned once in the constructor for the view to bind. The AsyncCommand instances await
        /// their Task-returning handlers.
        /// </summary>
        public ICommand VisualizarRelatorioCommand { get; set; }
        public ICommand TransmitirCommand { get; set; }
        public ICommand AdicionarSituacaoCommand { get; set; }
        public ICommand AdicionarCondutorCommand { get; set; }
        public ICommand ImprimirCommand { get; set; }
        public ICommand ConsultarSituacaoCommand { get; set; }
        public ICommand DuplicarMovimentacaoCommand { get; set; }
        public ICommand AdicionarPagamentoCommand { get; set; }
        public ICommand EncerrarMdfeCommand { get; set; }
        public ICommand EnviarEmailCommand { get; set; }
        public ICommand CompartilharWhatsAppCommand { get; set; }
        public ICommand RecriarXmlCommand { get; set; }
    }
}
