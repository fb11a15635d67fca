/*
 * Drives the list screen for electronic transport documents (CT-e). For the selected row it gates
 * and runs these commands: cancel, transmit, check status, recreate XML, print, e-mail, share over
 * WhatsApp, duplicate and add a correction letter. Most actions read the current row through
 * `Itens.Selecionado.Dto` and call the server through the `_service` channel, and each `Pode...`
 * predicate decides availability from the selection and its situation code. Once a row reaches
 * situation 2, ProcessarParametroInformadoDto chains printing, the CT-e e-mail and boleto
 * handling. EnviarEmailCTeConcluido builds the XML and PDF attachments and passes them to
 * EnviarEmail, which installs a factory into EmailServiceFactory before creating the sender. When
 * the screen is opened for selection, checked rows are validated and handed back through a stored
 * navigation callback.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.CartaCorrecaoCte;
using Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.Movimentacoes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Email;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces.EnvioEmail;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp.Classes;
using MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail;
using MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail.EnvioEmailProvider;
using Otus.Infraestrutura.Models.Icones;
using Otus.Infraestrutura.Reports.Dacte.DacteOsRetrato;
using Otus.Infraestrutura.Reports.Dacte.DacteRetrato;
using System.ComponentModel;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.ConhecimentosNfe;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronicoImportacao;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.ConhecimentosTransporteEletronicoModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.ControlesVeiculos;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using Prism.Regions;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Windows.Forms;
using MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Model.TiposMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail.EnvioEmailProvider.ImplementacoesEmail;
using MelriRa.Infrastructure.Crosscutting.Service.Loader;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels;

/// <summary>
/// Specializes the generic list base with the CT-e DTO, its row view model, the module service
/// contract and the module marker type. `Itens`, `_service`, `Navegar`, `Resolucao` and the
/// parameter hooks overridden below are not declared here and are used as inherited members.
/// </summary>
public class ConhecimentoTransporteEletronicoListaViewModel : ListaReferencia<ConhecimentoTransporteEletronicoDto, ConhecimentoTransporteEletronicoViewModel, IConhecimentoTransporteEletronicoModuleService, MelriRa.Infrastructure.Crosscutting.Module.ConhecimentoTransporteEletronico>
{
    /// <summary>
    /// Shows the server's Historico.Observacao after a successful cancel or transmission, and the
    /// message of a rejected checkbox selection in ValidarSelecao.
    /// </summary>
    private readonly INotificacao _notificacao;
    /// <summary>
    /// Handed to ImpressaoBoletoService both after authorization and when the boleto PDF is built
    /// for e-mail, so both paths use the same proxy.
    /// </summary>
    private readonly IBoletoProxyService _boletoProxyService;
    /// <summary>
    /// Set from the navigation parameters in OnParametroInformado and read in
    /// ProcessarParametroRetornadoCustom. It stays null when the caller passed no callback, and the
    /// `?.` at the call site then skips the return.
    /// </summary>
    protected SelecaoNavigateParameterCallBack<IEnumerable<ConhecimentoTransporteEletronicoDto>> SelecaoListaNavigateParameterCallBack;

    #region Visualizar

    /// <summary>
    /// Requires three things: report-view permission on the module, one of the two administrator
    /// functions, and a screen not in selection mode. The &amp;&amp; chain stops at the first
    /// false.
    /// </summary>
    private bool PodeVisualizar() =>
        DadosSistema.VerificarPermissao<MelriRa.Infrastructure.Crosscutting.Module.ConhecimentoTransporteEletronico, VisualizarRelatorio>() &&
        DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)) &&
        !PodeSelecionar();

    /// <summary>
    /// Maximizes the window first and then opens the report view. That view receives a
    /// VoltarAction, so when it returns the window goes back to its previous size.
    /// </summary>
    private void Visualizar()
    {
        HelperObject.To<ResolucaoBase>(Resolucao).Maximizar();

        NavigationParameters navigationParameters = new NavigationParameters();
        navigationParameters.Add("ItemModuloCreator", 83);
        // Undoes the Maximizar above. Without it the window would stay maximized after leaving the
        // report view.
        navigationParameters.Add("VoltarAction", new Action(() =>
        {
            HelperObject.To<ResolucaoBase>(Resolucao).Restaurar();
        }));

        // The navigation result is ignored. Restoring the window size is left to VoltarAction.
        Navegar("RelatorioFichaView", (e) => { }, navigationParameters);
    }

    #endregion

    #region METODOS ALTERAR AGUARDANDO

    /// <summary>
    /// The base rules are checked first, and &amp;&amp; stops there when they fail, so the selected
    /// row is read only after they pass. The row's situation code is mapped through
    /// SituacoesMovimentacao.ObterPorCodigo, and editing is allowed only when the result is an
    /// Aguardando instance.
    /// </summary>
    public override bool PodeEditar() => base.PodeEditar() && HelperObject.Is<Aguardando>(SituacoesMovimentacao.ObterPorCodigo(Itens.Selecionado.Dto.Situacao.Codigo));

    #endregion

    public ICommand VisualizarRelatorioCommand { get; set; }
    public ICommand TransmitirCommand { get; set; }

    #region ADICIONAR SITUAÇÃO

    public ICommand<SituacaoMovimentacaoDto> AdicionarSituacaoCommand { get; set; }

    /// <summary>
    /// Only a valid selection is required here. AdicionarSituacao acts only when the chosen
    /// situation has code 4; other codes do nothing.
    /// </summary>
    private bool PodeAdicionarSituacao(SituacaoMovimentacaoDto arg) => Itens.SelecionadoValido;

    /// <summary>
    /// Handles only situation code 4. It asks for confirmation, takes a justification, calls
    /// Cancelar on the server and refreshes the row. For example, arg.Codigo = 4 and a Yes answer
    /// lead to the server call. If the returned situation is still not 4, the server's observation
    /// is thrown and shown as an error. For any other code, or a No answer, the method only runs
    /// the finally block.
    /// </summary>
    private async Task AdicionarSituacao(SituacaoMovimentacaoDto arg)
    {
        // Captured before any await, so the Id and number used below belong to the row that was
        // selected when the command ran.
        var dto = Itens.Selecionado.Dto;

        try
        {
            // Starts empty and is filled through the `ref` argument of the input dialog below.
            string justificativa = String.Empty;
            if (arg.Codigo == 4 &&
                DialogoFactory.MostrarDialogoSimNao($"Tem certeza que deseja cancelar o CT-e número {dto.Numero}?") ==
                MessageBoxResult.Yes)
            {
                DialogoFactory.MostrarDialogoEntradaString(ref justificativa, "Observação",
                    "Informe uma justificativa para cancelar o CT-e selecionado.", null, false, false, true, null, false, true);
                LoaderProcessoService.MostrarLoader("Cancelando...");
                // The server returns the updated DTO. Its situation code and Historico.Observacao
                // decide between success and error below.
                var dtoAtualizado = await _service.Canal(service => service.Cancelar(dto.Id, justificativa));

                // Moves the selection to the row whose Id matches the returned DTO, so that
                // Atualizar, called next, acts with that row selected even if the user clicked
                // elsewhere during the await.
                Itens.Posicionar(x => x.Dto.Id == dtoAtualizado.Id);
                Itens.Atualizar(dtoAtualizado);

                // The server reports a refused cancellation through the returned DTO rather than
                // an exception. Throwing here sends its observation to the same catch as transport
                // errors.
                if (dtoAtualizado.Situacao.Codigo != 4)
                {
                    throw new Exception(dtoAtualizado.Historico.Observacao);
                }

                _notificacao.MostrarNotificacao(dtoAtualizado.Historico.Observacao);
            }
        }
        catch (Exception exception)
        {
            HelperException.ShowLastException(exception);
        }
        finally
        {
            // Runs on every path, including the No answer and non-4 codes where no loader was
            // shown.
            LoaderProcessoService.EsconderLoader();
        }
    }

    #endregion

    #region TRANSMITIR

    /// <summary>
    /// Sends the selected DTO for transmission and refreshes its row from the reply. Success is
    /// taken to mean situation code 2; any other code raises the server's observation as an error.
    /// On success the post-authorization steps run through ProcessarParametroInformadoDto.
    /// </summary>
    private async Task Transmitir()
    {
        try
        {
            LoaderProcessoService.MostrarLoader("Efetivando...");
            var dto = await _service.Canal(service => service.TransmitirAsync(Itens.Selecionado.Dto));

            // Positions on the returned Id before updating, so the refreshed data lands on the
            // transmitted row even if the selection moved while waiting.
            Itens.Posicionar(x => x.Dto.Id == dto.Id);
            Itens.Atualizar(dto);

            // A reply with a code other than 2 is treated as a rejection, and its
            // Historico.Observacao becomes the error text shown in the catch.
            if (dto.Situacao.Codigo != 2)
            {
                throw new Exception(dto.Historico.Observacao);
            }

            _notificacao.MostrarNotificacao(dto.Historico.Observacao);
            // Passes the row now selected, which the two lines above refreshed, so printing,
            // e-mail and boleto steps use the server's version. ProcessarParametroInformadoDto is
            // async void, so this method does not wait for those steps before hiding the loader.
            ProcessarParametroInformadoDto(Itens.Selecionado.Dto);
        }
        catch (Exception exception)
        {
            HelperException.ShowLastException(exception);
        }
        finally
        {
            LoaderProcessoService.EsconderLoader();
        }
    }

    /// <summary>
    /// Needs a non-null list, a valid selection, and a situation that ObterPorCodigo maps to an
    /// IPendente instance.
    /// </summary>
    private bool PodeTransmitir()
    {
        return Itens is not null && Itens.SelecionadoValido &&
               HelperObject.Is<IPendente>(SituacoesMovimentacao.ObterPorCodigo(Itens.Selecionado.Dto.Situacao.Codigo));
    }

    #endregion

    /// <summary>
    /// Navigation parameters are looked up by type name. The order is: store the selection
    /// callback, set checkbox visibility, process any incoming DTO, then let the base class handle
    /// the rest.
    /// </summary>
    protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
    {
        ProcessarParametroInformadoCustomListaCallBack(
            navigationParameters[typeof(SelecaoNavigateParameterCallBack<IEnumerable<ConhecimentoTransporteEletronicoDto>>).Name] as
                SelecaoNavigateParameterCallBack<IEnumerable<ConhecimentoTransporteEletronicoDto>>);
        // `??` binds tighter than the conditional operator. A missing or non-bool
        // "OcultarCheckbox" therefore counts as true and collapses the checkboxes; only an
        // explicit false makes them visible.
        CheckBoxVisibility = (navigationParameters["OcultarCheckbox"] as bool?) ?? true ? Visibility.Collapsed : Visibility.Visible;
        // A missing DTO parameter yields null. Atualizar then receives null, and the situation-2
        // branch below is skipped.
        ProcessarParametroInformadoDto(navigationParameters[typeof(ConhecimentoTransporteEletronicoDto).Name] as ConhecimentoTransporteEletronicoDto);
        base.OnParametroInformado(sender, navigationParameters);
    }

    /// <summary>
    /// Runs the post-authorization steps for a DTO in situation 2: print when a printer is
    /// configured, e-mail when an SMTP server is set, then the boleto check. Because it is async
    /// void, callers continue without waiting for it. Imprimir and EnviarEmail read
    /// Itens.Selecionado rather than this parameter, so they act on the row selected at the time.
    /// </summary>
    public async void ProcessarParametroInformadoDto(ConhecimentoTransporteEletronicoDto dto)
    {
        Itens.Atualizar(dto);

        if (HelperObject.IsNotNull(dto) && dto.Situacao.Codigo == 2)
        {
            // Printing happens only when a printer name is set and it is not the literal
            // "Nenhuma".
            if (HelperObject.IsNotNull(DadosSistema.ImpressoraNaoFiscalDanfeNfe) && DadosSistema.ImpressoraNaoFiscalDanfeNfe != "Nenhuma")
            {
                await Imprimir();
            }

            // The CT-e e-mail is attempted only when an SMTP server value is configured.
            if (!DadosSistema.ConfiguracaoDto.Auxiliar.ServidorSmtp.Valor.IsEmpty())
            {
                await EnviarEmail();
            }

            // Runs for every situation-2 DTO, regardless of the printer and SMTP settings above.
            // ImpressaoBoletoService decides from the DTO what to print.
            ImpressaoBoletoService.Init()
                .ComBoletoProxyService(_boletoProxyService)
                .VerificarImpressaoBoletosCte(dto);
        }
    }

    //Carta de correção
    public bool AdicionarCartaCorrecaoVisivel => PodeAdicionarCartaCorrecao();

    /// <summary>
    /// The matching visibility property above is re-raised on each selection change in
    /// SelecionadoOnPropertyChanged.
    /// </summary>
    public ICommand AdicionarCartaCorrecaoCommand { get; set; }

    /// <summary>
    /// Opens the correction-letter list for the selected CT-e. It passes both a ParametroReferencia
    /// built from the row Id and the full DTO under the literal key
    /// "ConhecimentoTransporteEletronicoDto".
    /// </summary>
    private void AdicionarCartaCorrecao()
    {
        NavigationParameters navigationParameters = new NavigationParameters();
        navigationParameters.Add(typeof(ParametroReferencia).Name, new ParametroReferencia(Itens.Selecionado.Dto.Id));
        navigationParameters.Add("ConhecimentoTransporteEletronicoDto", Itens.Selecionado.Dto);

        Navegar("CartaCorrecaoCTeListaView", (o) => { }, navigationParameters);
    }

    private bool PodeAdicionarCartaCorrecao()
    {
       // Correction letters are offered only for rows in situation code 2.
       return HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido && Itens.Selecionado.Dto.Situacao.Codigo == 2;
    }

    //Imprimir
    public ICommand ImprimirCommand { get; set; }

    /// <summary>
    /// Printing is allowed for situation 2 and also for 4, so a row that went through the cancel
    /// path (code 4) can still be printed. `.Equals(4)` compares the same way as `==` here.
    /// </summary>
    private bool PodeImprimir()
    {
        if (HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido)
        {
            return Itens.Selecionado.Dto.Situacao.Codigo == 2 || Itens.Selecionado.Dto.Situacao.Codigo.Equals(4);
        }

        return false;
    }

    /// <summary>
    /// Asks the server for the stored document by access key, parses its XML into the
    /// outer-services or regular type, builds the matching portrait report with the row's situation
    /// code, and opens a preview. No loader is shown, and any failure, including an empty document,
    /// ends in a confirm dialog.
    /// </summary>
    private async Task Imprimir()
    {
        try
        {
            // The flag is read before the await, so the report type matches the row that was
            // selected when the command ran.
            var isCteOutrosServicos = Itens.Selecionado.Dto.IsCteOutrosServicos;
            var dto = await _service.Canal(service => service.ObterDacteParaImpressao(Itens.Selecionado.Dto.ChaveAcesso));

            // An empty DFe means the server holds no XML for this key. The message points the user
            // to the recreate-XML command defined further down.
            if (HelperString.IsNullOrEmpty(dto.DFe))
            {
                throw new Exception("XML não encontrado, utilize a opção 'Ctrl+Shift+C - Recriar XML'");
            }

            Relatorio relatorio;
            if (isCteOutrosServicos)
            {
                relatorio = new RelatorioDacteOsRetrato(
                    HelperObject.To<CTeOSProc>(HelperXml.StringXmlToObject(dto.DFe, typeof(CTeOSProc))),
                    Itens.Selecionado.Dto.Situacao.Codigo);
            }
            else
            {
                relatorio = new RelatorioDacteRetrato(
                    HelperObject.To<CTeProc>(HelperXml.StringXmlToObject(dto.DFe, typeof(CTeProc))), Itens.Selecionado.Dto.Situacao.Codigo);
            }

            relatorio.Processar().ShowPreviewDialog();
        }
        catch (Exception exception)
        {
            DialogoFactory.MostrarDialogoConfirma(exception.Message);
        }
    }

    //Enviar e-mail
    protected async Task EnviarEmail()
    {
        // Kept as a separate entry point for ProcessarParametroInformadoDto. It simply delegates
        // to the CT-e completion e-mail.
        await EnviarEmailCTeConcluido();
    }

    /// <summary>
    /// Builds and sends the CT-e e-mail. It collects recipients, computes XML and PDF paths,
    /// fetches and writes the XML, exports the PDF, fills the template body, and then either
    /// attaches the boleto or sends it in a separate financial e-mail. The main message goes out
    /// last through EnviarEmail. The loader stays up for the whole sequence, and errors before the
    /// send end in a confirm dialog.
    /// </summary>
    protected async Task EnviarEmailCTeConcluido()
    {
        try
        {
            LoaderProcessoService.MostrarLoader("Enviando e-mail...");
            // Built from the tomador's addresses. An empty result makes ObterEnvioEmailService
            // open the e-mail dialog instead of sending automatically.
            var emailDestinatario = RetornarEmailDestinatarios();

            #region Definindo arquivos xml e pdf

            var escritorioLogado = DadosSistema.EmpresaLogada;

            var nomeArquivoXml = $"{Itens.Selecionado.Dto.ChaveAcesso}-procCTe.xml";
            // D8 pads the number to eight digits; number 123 gives "DACTe 00000123.pdf".
            var nomeArquivoPdf = $"DACTe {Itens.Selecionado.Dto.Numero:D8}.pdf";

            // Files are organised under the logged company's CPF/CNPJ. The year-month subfolder is
            // derived from the access key, so XML and PDF land in the same period folders.
            GeradorArquivos geradorArquivos = new GeradorArquivos(escritorioLogado.CpfCnpj);

            string arquivoXml =
                System.IO.Path.Combine(
                    geradorArquivos.ObterPastaImpressosXmlAnoMes(TipoDocumento.ConhecimentoTransporteEletronico,
                        geradorArquivos.ObterAnoMesPorChaveAcesso(Itens.Selecionado.Dto.ChaveAcesso)), nomeArquivoXml);
            string arquivoPdf =
                System.IO.Path.Combine(
                    geradorArquivos.ObterPastaImpressosPdfAnoMes(TipoDocumento.ConhecimentoTransporteEletronico,
                        geradorArquivos.ObterAnoMesPorChaveAcesso(Itens.Selecionado.Dto.ChaveAcesso)), nomeArquivoPdf);

            // The XML is fetched from the server again here rather than taken from Imprimir, so
            // this method works when printing was skipped.
            var dto = await _service.Canal(service => service.ObterDacteParaImpressao(Itens.Selecionado.Dto.ChaveAcesso));

            // The XML is written to disk before the attachment list is built, because attachments
            // reference file paths.
            HelperXml.CriarArquivoXml(dto.DFe, arquivoXml);

            Relatorio relatorio;
            if (Itens.Selecionado.Dto.IsCteOutrosServicos)
            {
                relatorio = new RelatorioDacteOsRetrato(
                    HelperObject.To<CTeOSProc>(HelperXml.StringXmlToObject(dto.DFe, typeof(CTeOSProc))),
                    Itens.Selecionado.Dto.Situacao.Codigo);
            }
            else
            {
                relatorio = new RelatorioDacteRetrato(
                    HelperObject.To<CTeProc>(HelperXml.StringXmlToObject(dto.DFe, typeof(CTeProc))), Itens.Selecionado.Dto.Situacao.Codigo);
            }

            // Password protection applies only when the global setting is on and the tomador's
            // CpfCnpj, after RemoveCaracteresAlfanumerico, has at least 6 characters.
            // CopiarTexto(6) of that text becomes the open password. Otherwise the PDF is exported
            // without protection.
            if (DadosSistema.ConfiguracaoDto.Geral.ProtegerPdfExportadoComSenha.Valor && Itens.Selecionado.Dto.Tomador.CpfCnpj.RemoveCaracteresAlfanumerico().Length >= 6)
            {
                relatorio.Processar().ExportToPdf(arquivoPdf, new PdfExportOptions()
                {
                    PasswordSecurityOptions =
                    {
                        OpenPassword = Itens.Selecionado.Dto.Tomador.CpfCnpj.RemoveCaracteresAlfanumerico().CopiarTexto(6) 
                    }
                });
            }
            else
            {
                relatorio.Processar().ExportToPdf(arquivoPdf);
            }

            #endregion

            // XML first, then PDF. A boleto may be appended below when it travels in the same
            // message.
            List<AnexoEmail> anexos = new()
            {
                new AnexoEmail(arquivoXml, nomeArquivoXml),
                new AnexoEmail(arquivoPdf, nomeArquivoPdf)
            };

            #region Boleto

            //Enviar boleto no e-mail de notificação
            var configuracaoEmail = await _service.Canal<IConfiguracaoModuleService, Task<ConfiguracaoEmailDto>>(x => x.ObterConfiguracaoEmailCteAsync());
            // Replaces the template tags in the fetched configuration's body. It must run before
            // EnviarEmail, which builds the message from ModeloEmail.Corpo.
            ProcessarCorpoEmailCte(configuracaoEmail);
            // True only when three conditions hold: the same-e-mail setting is on, at least one
            // parcel is a RecebimentoDto with IsBoleto, and the billing e-mail of the financial
            // participant is empty. Example: setting on, one boleto parcel and a blank billing
            // address attach the boleto to the CT-e e-mail; a filled billing address sends it
            // separately instead.
            var enviarNoMesmoEmail = DadosSistema.ConfiguracaoDto.Saida.EnviarBoletoCTeNoMesmoEmail.Valor &&
                                     Itens.Selecionado.Dto.Parcelas.Any(x => HelperObject.To<RecebimentoDto>(x)?.IsBoleto ?? false) &&
                                     RetornarEmailCobrancaFinanceiro().IsNullOrEmpty();
            if (enviarNoMesmoEmail)
            {
                // At least one boleto parcel exists on this path, so RetornarEmailBoleto builds a
                // file. A null attachment would be dropped later in ObterEnvioEmailService.
                var attachBoleto = await RetornarEmailBoleto();
                anexos.Add(attachBoleto);
            }
            //Enviar boleto integração financeira
            if (Itens.Selecionado.Dto.Parcelas.Any(x => HelperObject.To<RecebimentoDto>(x)?.IsBoleto ?? false) && !enviarNoMesmoEmail)
            {
                // Failures here are only logged, so a problem with the boleto message does not
                // stop the main CT-e e-mail that follows.
                try
                {
                    var configuracaoEmailIntegracaoFinanceira = await _service.Canal<IConfiguracaoModuleService, Task<ConfiguracaoEmailDto>>(x => x.ObterConfiguracaoEmailBoletoAsync());
                    var attachments = await RetornarEmailBoleto();
                    await  EnviarEmail(configuracaoEmailIntegracaoFinanceira, new List<AnexoEmail> { attachments }, RetornarEmailCobrancaFinanceiro().IsNullOrEmpty() ? RetornarEmailPrincipalFinanceiro() : RetornarEmailCobrancaFinanceiro());
                }
                catch (Exception e)
                {
                    LoggerFactory.CreateLog().LogError(e.Message, e);
                }
            }

            #endregion
            
            //Enviar e-mail
            await EnviarEmail(configuracaoEmail, anexos, emailDestinatario);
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
    /// Returns null when no parcel is a boleto RecebimentoDto. Otherwise it builds the boleto PDF
    /// through ImpressaoBoletoService and names it with the number padded to nine digits, so number
    /// 123 gives "Boletos_CTe000000123.pdf".
    /// </summary>
    public async Task<AnexoEmail> RetornarEmailBoleto()
    {
        if (HelperObject.IsNull(Itens.Selecionado.Dto.Parcelas.OfType<RecebimentoDto>().FirstOrDefault(x => x.IsBoleto)))
        {
            return null;
        }

        var impressaoBoletoService = ImpressaoBoletoService.Init()
            .ComBoletoProxyService(_boletoProxyService);
        // The PDF is built from the DTO returned by AtualizarDtoAsync rather than the row held in
        // the list.
        var dto = await _service.Canal(service => service.AtualizarDtoAsync(Itens.Selecionado.Dto));
        var arquivoBoleto = impressaoBoletoService.ObterPdfBoletosCte(dto);

        return new AnexoEmail(arquivoBoleto, string.Format("Boletos_CTe{0:000000000}.pdf", Itens.Selecionado.Dto.Numero));
    }
    
    /// <summary>
    /// Chooses the participant named by PessoaFinanceiro and returns its billing e-mail. Any value
    /// other than the four listed falls back to the tomador.
    /// </summary>
    private string RetornarEmailCobrancaFinanceiro()
    {
        return Itens.Selecionado.Dto.PessoaFinanceiro switch
        {
            PessoaFinanceiroCte.Destinatario => Itens.Selecionado.Dto.Destinatario.EmailCobranca.Endereco,
            PessoaFinanceiroCte.Expedidor => Itens.Selecionado.Dto.Expedidor.EmailCobranca.Endereco,
            PessoaFinanceiroCte.Recebedor => Itens.Selecionado.Dto.Recebedor.EmailCobranca.Endereco,
            PessoaFinanceiroCte.Remetente => Itens.Selecionado.Dto.Remetente.EmailCobranca.Endereco,
            _ => Itens.Selecionado.Dto.Tomador.EmailCobranca.Endereco,
        };
    }

    /// <summary>
    /// Same participant choice as the billing lookup above, but returns the principal e-mail. It is
    /// used as the fallback when the billing address is empty.
    /// </summary>
    private string RetornarEmailPrincipalFinanceiro()
    {
        return Itens.Selecionado.Dto.PessoaFinanceiro switch
        {
            PessoaFinanceiroCte.Destinatario => Itens.Selecionado.Dto.Destinatario.EmailPrincipal.Endereco,
            PessoaFinanceiroCte.Expedidor => Itens.Selecionado.Dto.Expedidor.EmailPrincipal.Endereco,
            PessoaFinanceiroCte.Recebedor => Itens.Selecionado.Dto.Recebedor.EmailPrincipal.Endereco,
            PessoaFinanceiroCte.Remetente => Itens.Selecionado.Dto.Remetente.EmailPrincipal.Endereco,
            _ => Itens.Selecionado.Dto.Tomador.EmailPrincipal.Endereco,
        };
    }

    /// <summary>
    /// Joins the ObterTomador() principal e-mail, followed by ";", with each non-empty address in
    /// EmailsNfe followed by "; ". Example: principal a@x and EmailsNfe [b@y, ""] give "a@x;b@y; ".
    /// No addresses gives an empty string.
    /// </summary>
    private string RetornarEmailDestinatarios()
    {
        var emailDestinatario = "";
        if (!string.IsNullOrEmpty(Itens.Selecionado.Dto.ObterTomador().EmailPrincipal.Endereco))
        {
            emailDestinatario += Itens.Selecionado.Dto.ObterTomador().EmailPrincipal.Endereco + ";";
        }

        return Itens.Selecionado.Dto.ObterTomador().EmailsNfe
            .Where(x => !string.IsNullOrEmpty(x.Endereco))
            .Aggregate(
                emailDestinatario,
                (current, enderecoEletronicoDto) => current + (enderecoEletronicoDto.Endereco + "; "));
    }

    /// <summary>
    /// Mutates the body of the configuration passed in. It fills the tomador name, the number
    /// padded to 9 digits, the issue date with seconds, the series and the service value with 2
    /// decimals. A template without a given tag is left unchanged for that tag.
    /// </summary>
    private void ProcessarCorpoEmailCte(ConfiguracaoEmailDto configuracaoEmail)
    {
        configuracaoEmail.ModeloEmail.Corpo = configuracaoEmail.ModeloEmail.Corpo
            .Replace(TagEmailModeloDocumentoFiscalEletronico.ClienteTomador.RetornarDescricao(), Itens.Selecionado.Dto.ObterTomador().Nome)
            .Replace(TagEmailModeloDocumentoFiscalEletronico.Numero.RetornarDescricao(), Itens.Selecionado.Dto.Numero.ToStringLeftZero(9))
            .Replace(TagEmailModeloDocumentoFiscalEletronico.DataEmissao.RetornarDescricao(), Itens.Selecionado.Dto.DataHoraEmissao.FormatarData(FormatoData.DataHoraSegundo))
            .Replace(TagEmailModeloDocumentoFiscalEletronico.Serie.RetornarDescricao(), Itens.Selecionado.Dto.Serie)
            .Replace(TagEmailModeloDocumentoFiscalEletronico.ValorNota.RetornarDescricao(), Itens.Selecionado.Dto.ValorPrestacaoServico.FormatarCampoValor(2));
    }
    
    /// <summary>
    /// Sends one message and reports the outcome in a dialog. Errors are caught here, including the
    /// "will not be sent" exceptions raised when the user cancels, so callers do not see failures.
    /// The created service is disposed in finally when it was created.
    /// </summary>
    public async Task EnviarEmail(ConfiguracaoEmailDto configuracaoEmail, IEnumerable<AnexoEmail> anexos, string emailDestinatario)
    {
        IEnvioEmailService serviceEmail = null;

        try
        {
            // The factory built by ObterEnvioEmailService is installed first, so that Create on
            // the next line works from this message's settings.
            EmailServiceFactory.SetCurrent((IEnvioEmailServiceFactory) ObterEnvioEmailService(anexos, configuracaoEmail, emailDestinatario));

            serviceEmail = EmailServiceFactory.Create();

            await serviceEmail.Enviar();
            DialogoFactory.MostrarDialogoConfirma("E-mail enviado com sucesso!");
        }
        catch (Exception exception)
        {
            DialogoFactory.MostrarDialogoConfirma(exception.Message);
        }
        finally
        {
            serviceEmail?.Dispose();
        }
    }

    /// <summary>
    /// Rejects a null-object template, builds the Email, and lets the user review it when sending
    /// is manual or no recipient is known. It then configures the SMTP factory from the
    /// configuration and the possibly edited Email.
    /// </summary>
    private EnvioEmailServiceFactory ObterEnvioEmailService(IEnumerable<AnexoEmail> anexos, ConfiguracaoEmailDto configuracaoEmail,
        string emailDestinatario)
    {
        // EmailModeloDtoNull marks that no template is configured. Sending stops with a message
        // asking the user to check the template settings.
        if (HelperObject.Is<EmailModeloDtoNull>(configuracaoEmail.ModeloEmail))
        {
            throw new Exception("Verifique as configurações de modelo de e-mail!");
        }

        // The sender account receives a blind copy only when EnviarCopiaRemetente is set;
        // otherwise an empty string is passed.
        var emailCopiaRemetente = configuracaoEmail.EnviarCopiaRemetente ? configuracaoEmail.UsuarioEmail : string.Empty;

        var email = new Email()
            .ComAssunto(configuracaoEmail.ModeloEmail.Assunto)
            .ComCorpo(configuracaoEmail.ModeloEmail.Corpo)
            .ComEmailResposta(configuracaoEmail.ModeloEmail.EmailParaResposta)
            .ComEmailDestinatario(emailDestinatario)
            .ComAnexos(new Lista<AnexoEmail>(anexos));
        // The dialog opens when automatic sending is off or the recipient string is empty. Any
        // result other than OK cancels by throwing. After OK, the recipient is re-read from
        // email.EmailDestinatario, and an empty value also cancels.
        if (!configuracaoEmail.EnviarEmailAutomaticamente || emailDestinatario.IsEmpty())
        {
            if (DialogoFactory.MostrarDialogoEmail(ref emailDestinatario, email, (IIcone)new EnviarEmail(), false, false, false) !=
                MessageBoxResult.OK)
            {
                throw new Exception("O e-mail não será enviado.");
            }
            else
            {
                if (HelperString.IsNullOrEmpty(email.EmailDestinatario))
                {
                    throw new Exception("O e-mail não será enviado. Destinatário não informado.");
                }
            }
        }

        // Every address role (blind copy, reply-to and sender) is paired with the logged company's
        // name. The recipients come from the Email object, so edits made in the dialog are
        // applied.
        var servidor = new EnvioEmailServiceFactory()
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

        // Null attachments are skipped here, which is where a null boleto attachment from
        // RetornarEmailBoleto is dropped.
        foreach (var anexo in email.Anexos.Itens.Where(x => HelperObject.IsNotNull(x)))
        {
            servidor.AdicionarAnexo(anexo.CaminhoArquivo, anexo.NomeArquivo);
        }

        return servidor;
    }

    //Compartilhar WhatsApp
    private bool PodeEnviarEmailCompartilharWhatsApp()
    {
        // Shared by the e-mail and WhatsApp visibility properties. Both require a valid selection
        // in situation code 2.
        return Itens is not null && Itens.SelecionadoValido && Itens.Selecionado.Dto.Situacao.Codigo == 2;
    }

    public bool EnviarEmailVisivel => PodeEnviarEmailCompartilharWhatsApp();
    public bool CompartilharWhatsAppVisivel => PodeEnviarEmailCompartilharWhatsApp();
    /// <summary>
    /// Like the other *Visivel properties, this is recomputed on read and re-raised on each
    /// selection change in SelecionadoOnPropertyChanged.
    /// </summary>
    public bool ConsultarSituacaoVisivel => PodeConsultarSituacao();

    private bool PodeConsultarSituacao()
    {
        return Itens is not null && Itens.SelecionadoValido;
    }

    /// <summary>
    /// Asks the server for the current situation of the selected CT-e and refreshes the matching
    /// row. WCF FaultExceptions go through HelperException, and other errors go to a confirm
    /// dialog.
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
        catch (FaultException faultEx)
        {
            HelperException.ShowLastException(faultEx);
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

    public ICommand EnviarEmailCommand { get; set; }
    public ICommand ConsultarSituacaoCommand { get; set; }
    public ICommand CompartilharWhatsAppCommand { get; set; }

    /// <summary>
    /// Gets a phone number, fetches the stored document, renders the DACTE PDF in memory and shares
    /// it over WhatsApp. No loader is shown, and errors end in a confirm dialog.
    /// </summary>
    private async Task CompartilharWhatsApp()
    {
        try
        {
            var telefone = RetornarNumeroWhatsAppDestinatario(Itens.Selecionado.Dto);
            // An empty or null number, from a cancelled dialog or no entry, ends the command
            // silently.
            if (string.IsNullOrEmpty(telefone)) return;

            var dto = await _service.Canal(service => service.ObterDacteParaImpressao(Itens.Selecionado.Dto.ChaveAcesso));
            var arquivo = RetornarArquivoEnvioPdf(dto);
            var arquivos = new List<DadosArquivoFtp>();
            if (HelperObject.IsNotNull(arquivo))
            {
                arquivos.Add(arquivo);
            }

            await CompartilharArquivosAsync(arquivos, telefone);
        }
        catch (Exception exception)
        {
            DialogoFactory.MostrarDialogoConfirma(exception.Message);
        }
    }

    /// <summary>
    /// Same report choice as printing and e-mail, but the PDF is exported to a MemoryStream and
    /// sent as base64 instead of a file. The WhatsApp file type follows the same outer-services
    /// flag as the report type.
    /// </summary>
    private DadosArquivoFtp RetornarArquivoEnvioPdf(ImpressaoDFeDto impressaoDFeDto)
    {
        var nomeArquivoPdf = $"DACTe {Itens.Selecionado.Dto.Numero:D8}.pdf";

        Relatorio relatorio;
        TipoArquivoWhatsApp tipoArquivoWhatsApp;

        if (Itens.Selecionado.Dto.IsCteOutrosServicos)
        {
            relatorio = new RelatorioDacteOsRetrato(
                HelperObject.To<CTeOSProc>(HelperXml.StringXmlToObject(impressaoDFeDto.DFe, typeof(CTeOSProc))),
                Itens.Selecionado.Dto.Situacao.Codigo);
            tipoArquivoWhatsApp = TipoArquivoWhatsApp.DacteOutrosServicos;
        }
        else
        {
            relatorio = new RelatorioDacteRetrato(
                HelperObject.To<CTeProc>(HelperXml.StringXmlToObject(impressaoDFeDto.DFe, typeof(CTeProc))), Itens.Selecionado.Dto.Situacao.Codigo);
            tipoArquivoWhatsApp = TipoArquivoWhatsApp.Dacte;
        }

        MemoryStream arquivo = new MemoryStream();
        // Same password rule as the e-mail PDF: the global setting must be on and the cleaned
        // tomador CpfCnpj must have at least 6 characters.
        if (DadosSistema.ConfiguracaoDto.Geral.ProtegerPdfExportadoComSenha.Valor &&
            Itens.Selecionado.Dto.Tomador.CpfCnpj.RemoveCaracteresAlfanumerico().Length >= 6)
        {
            relatorio.Processar().ExportToPdf(arquivo, new PdfExportOptions()
            {
                PasswordSecurityOptions =
                {
                    OpenPassword = Itens.Selecionado.Dto.Tomador.CpfCnpj.RemoveCaracteresAlfanumerico().CopiarTexto(6)
                }
            });
        }
        else
        {
            relatorio.Processar().ExportToPdf(arquivo);
        }

        // Wraps the base64 PDF with its file name and WhatsApp type, and uses the type's
        // description as the label of what is being shared.
        DadosArquivoFtp dadosPdf = DadosArquivoFtp.Criar()
            .ComArquivoEnvio(Objeto<ArquivoEnvio>.Criar
                .ComNomeArquivo(nomeArquivoPdf)
                .ComArquivoBase64(Convert.ToBase64String(arquivo.GetBuffer()))
            )
            .ComTipoArquivoWhatsApp(tipoArquivoWhatsApp)
            .ComTipoArquivoCompartilhando(tipoArquivoWhatsApp.RetornarDescricao());

        return dadosPdf;
    }

    /// <summary>
    /// Picks the message text: the auxiliary WhatsApp message when no CT-e template reference is
    /// configured, otherwise the template fetched by that reference. The continuation shows a
    /// fault, or a non-empty returned text, or a success message that includes the phone number.
    /// </summary>
    private async Task CompartilharArquivosAsync(IEnumerable<DadosArquivoFtp> arquivos, string telefone)
    {
        var mensagemWhatsApp = DadosSistema.ConfiguracaoDto.Saida.ModeloMensagemConhecimentoTransporteEletronico.Referencia.IsNullOrEmpty()
            ? DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp.Valor
            : _service.Canal<IMensagemWhatsappModeloModuleService, Task<MensagemWhatsappModeloDto>>(x => x.ObterPorReferencia(DadosSistema.ConfiguracaoDto?.Saida?.ModeloMensagemConhecimentoTransporteEletronico?.Referencia)).Result.Mensagem;
        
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
                if (task.IsFaulted) { HelperException.ShowLastException(task.Exception); }
                else if (!string.IsNullOrEmpty(task.Result)) DialogoFactory.MostrarDialogoConfirma(task.Result);
                else DialogoFactory.MostrarDialogoConfirma($"Compartilhado com sucesso com: {telefone}");
            });
    }

    private string RetornarNumeroWhatsAppDestinatario(ConhecimentoTransporteEletronicoDto dto)
    {
        // This lookup is synchronous through DadosSistema.GetService() and uses the Destinatario's
        // Id, not the tomador's.
        var pessoa = DadosSistema.GetService().Canal<IPessoaModuleService, PessoaDto>(service => service.ObterPessoaPorId(dto.Destinatario.Id));

        // The list starts with the WhatsApp phone when it has a number, then adds the mobiles, and
        // falls back to the principal phone when nothing else was found. Example: no WhatsApp
        // number and two mobiles opens the combo box; a WhatsApp number and no mobiles opens a
        // prefilled input box.
        List<TelefoneDto> telefones = new List<TelefoneDto>();
        if (!string.IsNullOrEmpty(pessoa.TelefoneWhatsApp.Numero)) { telefones.Add(pessoa.TelefoneWhatsApp); }
        telefones.AddRange(pessoa.Celulares);
        if (!telefones.Any()) { telefones.Add(pessoa.TelefonePrincipal); }

        // With several candidates the user picks one, and cancelling returns null.
        if (telefones.Count > 1)
        {
            var telefone = DialogoFactory.MostrarDialogoComboBox("Informe o celular com DDD e número.", "WhatsApp", telefones,
                "ToText", true);

            return telefone?.Numero;
        }

        string numeroTelefone = string.Empty;
        if (telefones.Count == 1) { numeroTelefone = telefones.FirstOrDefault().Numero; }

        // With a single candidate the number is prefilled but still confirmed or edited by the
        // user. Any result other than OK returns null.
        if (DialogoFactory.MostrarDialogoEntradaString(ref numeroTelefone, "WhatsApp",
                "Informe o celular com DDD e número.", null, false, false, true, numeroTelefone, false, false) != MessageBoxResult.OK)
        {
            return null;
        }

        return numeroTelefone;
    }

    //Duplicar movimentação
    private async Task DuplicarMovimentacao()
    {
        // Reloads the DTO from the server, lets Duplicar prepare it as a copy, and replaces the
        // five participants with their current registrations. The results are read back by
        // position, so the service must return them in the order sent: remetente, destinatario,
        // expedidor, recebedor, tomador.
        var dto = Itens.Selecionado.Dto;
        dto = await _service.Canal(service => service.AtualizarDtoAsync(dto));
        dto.Duplicar();
        var pessoas = await _service.Canal(service => service.ObterPessoasCadastroAsync(new[] { dto.Remetente, dto.Destinatario, dto.Expedidor, dto.Recebedor, dto.Tomador }));
        var listaPessoas = pessoas.ToList();
        dto.Remetente = listaPessoas[0];
        dto.Destinatario = listaPessoas[1];
        dto.Expedidor = listaPessoas[2];
        dto.Recebedor = listaPessoas[3];
        dto.Tomador = listaPessoas[4];
        // Opens the add form with a new row view model built from the copy. AoNavegarDuplicacao
        // reacts to the outcome.
        Navegar("ConhecimentoTransporteEletronicoFichaAdicionarView", AoNavegarDuplicacao, new NavigationParameters()
        {
            { typeof(ConhecimentoTransporteEletronicoViewModel).Name, Activator.CreateInstance(typeof(ConhecimentoTransporteEletronicoViewModel), dto) as IViewModelPrincipal }
        });
    }

    private void AoNavegarDuplicacao(NavigationResult navigationResult)
    {
        // Only a navigation that reports true switches the list state to adding.
        if (navigationResult.Result is true)
        {
            Itens.Estado.AlterarAdicao();
        }

    }
    private bool PodeDuplicarMovimentacao()
    {
        // Any valid selection can be duplicated, whatever its situation.
        return Itens is not null && Itens.SelecionadoValido;
    }

    public bool DuplicarMovimentacaoVisivel => PodeDuplicarMovimentacao();

    public ICommand DuplicarMovimentacaoCommand { get; set; }
    
    #region Recriar XML

    /// <summary>
    /// Asks the server to regenerate the XMLs of the selected CT-e. This is the command Imprimir's
    /// empty-XML message refers the user to. Server faults go through HelperException, and other
    /// errors go to a dialog.
    /// </summary>
    private void RecriarXml()
    {
        try
        {
            LoaderProcessoService.MostrarLoader("Recriando XML...");
            _service.Canal(service => service.RecriarXml(Itens.Selecionado.Dto));
            DialogoFactory.MostrarDialogoConfirma("XMLs recriados com sucesso.");
        }
        catch (FaultException faultEx)
        {
            HelperException.ShowLastException(faultEx);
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

    private bool PodeRecriarXml()
    {
        // Offered for any valid selection except situation code 4.
        if (HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido)
        {
            return !Itens.Selecionado.Dto.Situacao.Codigo.Equals(4);
        }

        return false;
    }

    public bool RecriarXmlVisivel => PodeRecriarXml();

    public ICommand RecriarXmlCommand { get; set; }
    
    #endregion

    /// <summary>
    /// The base handling runs first, then the computed visibility properties are re-raised so the
    /// bindings read fresh values for the new selection.
    /// </summary>
    protected override void SelecionadoOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
    {
        base.SelecionadoOnPropertyChanged(sender, propertyChangedEventArgs);
        RaisePropertyChanged(() => AdicionarCartaCorrecaoVisivel);
        RaisePropertyChanged(() => EnviarEmailVisivel);
        RaisePropertyChanged(() => ConsultarSituacaoVisivel);
        RaisePropertyChanged(() => CompartilharWhatsAppVisivel);
        RaisePropertyChanged(() => DuplicarMovimentacaoVisivel);
    }
    public ICommand SelecionarItemUtilizandoOMouseCommand { get; set; }
    public ICommand SelecionarItemUtilizandoBarraDeEspacoCommand { get; set; }

    /// <summary>
    /// Backed by the DevExpress property store. It is set once from the "OcultarCheckbox" parameter
    /// in OnParametroInformado.
    /// </summary>
    public Visibility CheckBoxVisibility
    {
        get => GetProperty<Visibility>(() => CheckBoxVisibility);
        set => SetProperty(() => CheckBoxVisibility, value);
    }

    /// <summary>
    /// The "more" entry in the row actions appears when at least one of the four listed actions is
    /// visible.
    /// </summary>
    public Visibility ExibirOpcaoMaisNasAcoesItemLista => CompartilharWhatsAppVisivel || DuplicarMovimentacaoVisivel || ConsultarSituacaoVisivel || RecriarXmlVisivel ? Visibility.Visible : Visibility.Collapsed;

    /// <summary>
    /// Marks the current row through Selecionar() and then runs the same path as a mouse selection,
    /// so the rule checks in ValidarSelecao apply to both.
    /// </summary>
    private void SelecionarBarraEspaco()
    {
        Itens.Selecionado.Selecionar();
        Selecionar(Itens.Selecionado);

    }
    /// <summary>
    /// Sets the current row, validates it, and refreshes the "more" actions visibility.
    /// </summary>
    public void Selecionar(object obj)
    {
        Itens.Selecionado = (ConhecimentoTransporteEletronicoViewModel)obj;
        ValidarSelecao();
        RaisePropertyChanged(() => ExibirOpcaoMaisNasAcoesItemLista);
    }
    /// <summary>
    /// Rejects a row numbered 0, and rejects a checked set spanning more than one Tipo. Example:
    /// two checked rows of one Tipo plus one of another form 2 groups and fail. On failure the
    /// message is shown as a notification and the current row is unchecked.
    /// </summary>
    private void ValidarSelecao()
    {
        try
        {
            if (Itens.Selecionado.Dto.Numero == 0) throw new Exception("Conhecimento de transporte sem numeração não pode ser referenciada.");
            if (Itens?.Data?.Where(x => x.Selecionado).GroupBy(x=> x.Dto.Tipo).Count() > 1) throw new Exception("Conhecimento de transporte com origem diferente das movimentações já selecionadas!");
        }
        catch (Exception e)
        {
            _notificacao.MostrarNotificacao(e.Message);
            Itens.Selecionado.Selecionado = false;
        }
    }
    private void ProcessarParametroInformadoCustomListaCallBack(SelecaoNavigateParameterCallBack<IEnumerable<ConhecimentoTransporteEletronicoDto>> selecaoNavigateParameterCallBack)
    {
        SelecaoListaNavigateParameterCallBack = selecaoNavigateParameterCallBack;
    }
    /// <summary>
    /// Returns the checked rows through the stored callback. When none are checked, it returns a
    /// one-item list holding the current item from ObterDtoItemSelecionado. The base handling runs
    /// afterwards.
    /// </summary>
    protected override void ProcessarParametroRetornadoCustom(ConhecimentoTransporteEletronicoDto dto)
    {
        var listaSelecionada = Itens.Data.Where(x => x.Selecionado).Select(x => x.Dto).ToList();
        SelecaoListaNavigateParameterCallBack?.CallBack.Invoke(listaSelecionada.Any() ? listaSelecionada : new List<ConhecimentoTransporteEletronicoDto>() { Itens.ObterDtoItemSelecionado() });
        base.ProcessarParametroRetornadoCustom(dto);
    }
}
