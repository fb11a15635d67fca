/*
 * Drives the contract-management list screen. It keeps totals for the current search, e-mails the
 * billing documents of a movement and records the send in the movement's history, and turns
 * selected or loaded contracts into invoices. Totals are refreshed from the first-page event by
 * rebuilding the search the list uses. E-mail sends pass through a semaphore taken without
 * waiting, and each return after acquiring it releases it. The invoicing methods expand contracts
 * per person when the periodicity record asks for it and call the module service once per entry.
 * They collect the returned references and navigate to a list filtered by them, unless financial
 * access needs an open shift and none is open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.Conta;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Financeiros.PlanoConta;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Nfce;
using MelriRa.Application.Main.Dto.Nfse;
using MelriRa.Application.Main.Dto.PessoasCadastros;
using MelriRa.Application.Main.Dto.ReportsTools;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Commands;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Formatters;
using MelriRa.Infrastructure.Crosscutting.Options;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura;
using Otus.Infraestrutura.Extensions;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.EmailAgent;
using Otus.Infraestrutura.Models.Notificacoes;
using Otus.Infraestrutura.Services.Email;
using Otus.Infraestrutura.Services.EmailAgentService;
using Otus.Infraestrutura.Services.Report;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;

namespace Otus.Modulo.GestaoContratos.ViewModels
{
    public partial class GestaoContratoListaViewModel : ListaSelecaoReferencia<GestaoContratoDto, GestaoContratoViewModel, IGestaoContratoModuleService, GestaoContrato>
    {
        #region Services

        /// <summary>
        /// Shows the pop-up notices of manual e-mail sends, placed at the mouse position captured
        /// when EnviarEmail starts.
        /// </summary>
        private readonly INotificacao _notificacao;
        /// <summary>
        /// Used by EnviarEmail to generate a boleto title when the movement's Espelho allows one
        /// but has none recorded yet.
        /// </summary>
        private readonly IBoletoProxyService _boletoProxyService;
        private readonly IConfiguracaoClientService _configuracaoClientService;
        /// <summary>
        /// Prints the budget report to the FilePdf printer when a budget movement is e-mailed.
        /// </summary>
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;
        /// <summary>
        /// Gate for EnviarEmail. WaitAsync(0) either takes a slot at once or gives up, so a send
        /// started while the slots are taken returns immediately instead of queueing.
        /// </summary>
        private readonly SemaphoreSlim _semaforoEnvioEmail;

        #endregion

        #region Total Contratos

        /// <summary>
        /// Totals for the current search, replaced by ObterTotais. Setting it through SetProperty
        /// raises change notification for the bound view.
        /// </summary>
        public TotalContratoDto Total
        {
            get => GetProperty(() => Total);
            set => SetProperty(() => Total, value);
        }

        /// <summary>
        /// Handler for the list's first-page-filled event; it recomputes Total each time the first
        /// page is filled.
        /// </summary>
        private void OnPreencheuPrimeiraPaginaEvent(object sender, EventArgs eventArgs)
        {
            ObterTotais();
        }

        /// <summary>
        /// Asks the module service for totals using the same search object as the list. It blocks
        /// on .Result, so the calling thread waits for the whole service round trip.
        /// </summary>
        private void ObterTotais()
        {
            var total = _service.Canal(c => c.ObterTotais(ObterObjetoPesquisaDto())).Result;
            Total = total;
        }

        /// <summary>
        /// Builds the search sent for totals. In advanced mode the advanced filter context builds
        /// it itself. Otherwise the simple context's text, active flag and selected billing type
        /// are packed into a PesquisaGestaoContratoDto. Both branches ask for page 1 with 30 items.
        /// </summary>
        private PesquisaDto ObterObjetoPesquisaDto()
        {
            if (Pesquisa.FocoNaBuscaAvancada)
            {
                return Pesquisa.ContextoFiltroAvancado.ObterObjetoPesquisa(1, 30);
            }

            // The billing-type selector lives on either the active or the inactive filter context,
            // and the context's type decides which one is read. Ativo below repeats the same type
            // test, so an active context also sends Ativo = true.
            var tipoFaturamento = Pesquisa.Contexto.Is<IEntityAtivos<GestaoContratoDto, IGestaoContratoModuleService>>()
                ? Pesquisa.Contexto.To<EntityAtivoFiltroGestaoContrato<GestaoContratoDto, IGestaoContratoModuleService>>()?.Tipos
                : Pesquisa.Contexto.To<EntityInativoFiltroGestaoContrato<GestaoContratoDto, IGestaoContratoModuleService>>()?.Tipos;

            // ItemSelecionado.Value is read directly, so the context must be one of the two filter
            // types and must have a selected billing type.
            return new PesquisaDto
            {
                Informacao = new PesquisaGestaoContratoDto
                {
                    TipoFaturamento = tipoFaturamento.ItemSelecionado.Value,
                    Texto = Pesquisa.Contexto.Informacao,
                    Ativo = Pesquisa.Contexto.Is<IEntityAtivos<GestaoContratoDto, IGestaoContratoModuleService>>(),
                    PesquisaAvancada = false
                },
                Pagina = 1,
                Tamanho = 30
            };
        }

        /// <summary>
        /// Count of the selected rows, returned as decimal; three selected contracts give 3m.
        /// </summary>
        public decimal TotalItensSelecionados()
        {
            return ItensSelecionados.Count();
        }
        #endregion

        #region Geração Automática de Movimentação de Nota de Serviço

        /// <summary>
        /// E-mails a movement handed to this screen only when it is not null, has situation code 2
        /// and is a service-invoice emission, and only when the configuration enables transmitting
        /// service invoices. It passes envioAutomatico = false, so the manual rules apply: notices
        /// are shown and a missing address is reported. Being async void, the caller cannot await
        /// it.
        /// </summary>
        public async void ProcessarParametroInformadoDto(MovimentacaoBaseDto dto)
        {
            if (dto.IsNotNull() && dto.Situacao.Codigo == 2 && dto.Tipo == TipoMovimentacao.EmitirNotaFiscalServico && DadosSistema.ConfiguracaoDto.Saida.TransmitirNotaFiscalServico.Valor)
            {
                await EnviarEmail(dto, false);
            }
        }

        /// <summary>
        /// Sends the billing e-mail for one movement. It takes the semaphore or leaves, handles a
        /// missing customer address, refreshes the boleto state, picks attachments by movement type
        /// and chooses an integrated-supplier message. Then it sends through
        /// EmailFaturamentoService, resets the movement parameters, may save the send details and
        /// history, and merges the parameters back through the service. envioAutomatico decides
        /// whether notices are shown and whether history is written.
        /// </summary>
        private async Task EnviarEmail(MovimentacaoBaseDto movimentacaoDto, bool envioAutomatico = true)
        {
            try
            {
                // Captured first, so every notice from this send appears where the user was
                // pointing when it started.
                var posicaoCursor = Mouse.GetPosition(Application.Current.MainWindow);

                try
                {
                    // With a zero timeout this returns false at once if no slot is free. Nothing
                    // was acquired, so this exit does not call Release.
                    if (!await _semaforoEnvioEmail.WaitAsync(0))
                    {
                        if (!envioAutomatico)
                            _ = _notificacao.Executar(new Notificacao("Aguarde... Ainda existem processos de envio de e-mail em execução").Informacao(), posicaoCursor);

                        return;
                    }

                    // Current movement parameters, or a fresh object when Parametros is null. Only
                    // the automatic no-address branch uses this object; after the send the
                    // parameters are read again.
                    var personalizacaoParametrosMovimentacao = movimentacaoDto.Parametros?.ToJsonObject<PersonalizacaoParametrosMovimentacaoDto>() ?? new PersonalizacaoParametrosMovimentacaoDto();

                    #region Emails Envio Manual

                    // Manual send with no customer address: the slot is released and the user is
                    // told; nothing is sent.
                    if (!envioAutomatico)
                    {
                        if (movimentacaoDto.Pessoa.Email.NaoPossuiConteudo())
                        {
                            _semaforoEnvioEmail.Release();
                            if (!envioAutomatico)
                                _ = _notificacao.Executar(new Notificacao("E-mail do cliente não está preenchido").Informacao(), posicaoCursor);

                            return;
                        }
                    }

                    #endregion

                    #region Emails Envio Automatico

                    else
                    {
                        // Automatic send with no customer address: no notice is shown. The e-mail
                        // is marked as cancelled with the Gestao origin and an activity name is
                        // stored. Those parameters are then merged into the movement through the
                        // service.
                        if (movimentacaoDto.Pessoa.Email.NaoPossuiConteudo())
                        {
                            personalizacaoParametrosMovimentacao.CanceladoEmailFaturamento = true;
                            personalizacaoParametrosMovimentacao.OrigemCancelamentoEmailFaturamento = OrigemCancelamentoEnvioEmailFaturamento.Gestao;
                            // The activity name is the type-based prefix from Utils followed by
                            // the lowercased person name, both lowercased date-description parts
                            // and the movement Id, joined with no separator.
                            personalizacaoParametrosMovimentacao.ActivityNameEmail = Utils.ObterActivityNameFaturamentoEmail(movimentacaoDto.Tipo) + movimentacaoDto.Pessoa.Nome.ToLower() + movimentacaoDto.DescricaoDataTransacao.Dinamica.ToLower() + movimentacaoDto.DescricaoDataTransacao.Descricao.ToLower() + movimentacaoDto.Id;
                            // The returned task is discarded, so the merge is not awaited and the
                            // method goes on to release and return.
                            _ = _service.Canal(x => x.MesclarParametrosAlterados(movimentacaoDto.ToDto(personalizacaoParametrosMovimentacao.ToJson())));

                            _semaforoEnvioEmail.Release();

                            return;
                        }
                    }


                    #endregion

                    #region Obter Envio de Boleto Online e gerar informação para mensagem

                    // The boleto refresh applies only to movements with an origin movement. The
                    // origin is reloaded, blocking on .Result, and searched for a payment whose
                    // payment-location code is 2.
                    if (movimentacaoDto.MovimentacaoOrigem != null)
                    {
                        var movimentacaoOrigemDto = movimentacaoDto.MovimentacaoOrigem.Canal(c => c.ObterPorAsync(movimentacaoDto.MovimentacaoOrigem.Id)).Result;

                        var localPagamento = movimentacaoOrigemDto.Pagamentos.FirstOrDefault(x => x.FormaPagamento.LocalPagamento.Codigo == 2);

                        if (localPagamento.IsNotNull())
                        {
                            // When the Espelho allows online boletos but has none recorded, one is
                            // generated, by the boleto's payment code when present or else by the
                            // origin movement id. The Espelho's boleto field, timeline and
                            // generated URLs are then copied from the origin's stored parameters.
                            if (movimentacaoDto.Espelho.PermissaoBoletoGerenciaNet)
                            {
                                if (movimentacaoDto.Espelho.PossuiBoletoGerenciaNet.IsNull())
                                {
                                    _ = await _boletoProxyService
                                        .GerarTituloGerenciaNetPorId(movimentacaoDto.BoletoBancarioGerenciaNet?.CodigoPagamentoRecebimento
                                            ?? movimentacaoDto.Espelho.MovimentacaoOrigemId);

                                    var parametrosMovimentacao = movimentacaoDto.MovimentacaoOrigem.Canal(c => c.ObterParametrosPorAsync(movimentacaoDto.MovimentacaoOrigem.Id)).Result;
                                    movimentacaoDto.Espelho.PossuiBoletoGerenciaNet = parametrosMovimentacao.PossuiBoletoGerenciaNet;
                                    movimentacaoDto.Espelho.Timeline = parametrosMovimentacao.Timeline;
                                    movimentacaoDto.Espelho.UrlBoletosGerenciaNetGerados = parametrosMovimentacao.UrlBoletosGerenciaNetGerados;
                                }

                                // If the Espelho still has no boleto content after that refresh
                                // (null or empty), the permission flag is cleared. Later steps,
                                // including the history text chosen in AdicionarHistorico, then
                                // see the movement as having no online boleto.
                                if ((movimentacaoDto.Espelho.PossuiBoletoGerenciaNet.IsNotNull()
                                     && movimentacaoDto.Espelho.PossuiBoletoGerenciaNet.NaoPossuiConteudo())
                                    || movimentacaoDto.Espelho.PossuiBoletoGerenciaNet.IsNull())
                                {
                                    movimentacaoDto.Espelho.PermissaoBoletoGerenciaNet = false;
                                }
                            }
                            else
                            {
                                // No permission to begin with: the flag is set to false
                                // explicitly.
                                movimentacaoDto.Espelho.PermissaoBoletoGerenciaNet = false;
                            }
                        }
                    }
                    #endregion

                    // Attachment state filled by the switch below. contexto holds invoice file
                    // names only in the default case. tipo and the PDF bytes are set only when a
                    // service-invoice report is rendered, and the file name stays empty unless
                    // that report exists.
                    var contexto = (BindingList<string>) null;
                    var tipo = (short) 0;
                    byte[] relatorioNotaFiscalServico = null;
                    var nomeArquivoDanfeNFCe = "";
                    // The condominium is loaded before the switch because each case may overwrite
                    // its monthly-closing e-mail message.
                    var condominio = await _service.Canal(c => c.ObterCondominioAsync(movimentacaoDto.Condominio?.Id));

                    #region Obter Arquivos em Anexo

                    switch (movimentacaoDto.Tipo)
                    {
                        // Budget: the company's message is used and the configured budget report
                        // is printed to the FilePdf printer; none of the local attachment
                        // variables is set here.
                        case TipoMovimentacao.EmitirOrcamento:

                            condominio.MensagemEmailFechamentoMensal = movimentacaoDto.Empresa.MensagemEmailFechamentoMensal;

                            await _impressoraNaoFiscalService.ImprimirAsync(new ImprimirReport
                            {
                                NomeReport = DadosSistema.ConfiguracaoDto.Saida.TipoReportOrcamento.Imprimir<string>(),
                                Movimentacao = movimentacaoDto,
                                Impressora = new ImpressoraDto { Nome = "FilePdf", Porta = "LPT1" }
                            });

                            break;

                        // Both invoice types take the message from the linked contract e-mail when
                        // one is found, and from the company otherwise.
                        case TipoMovimentacao.EmitirNotaFiscalVenda:
                        case TipoMovimentacao.EmitirNotaFiscalServico:

                            var contratoEmailDto = await _service.Canal(x => x.ObterContratoEmailAsync(movimentacaoDto.ContratoEmailId));

                            condominio.MensagemEmailFechamentoMensal = contratoEmailDto.IsNotNull()
                                ? contratoEmailDto.MensagemEmail
                                : movimentacaoDto.Empresa.MensagemEmailFechamentoMensal;

                            // The service-invoice PDF is rendered only when the NFSe can be
                            // printed, its XML can no longer be edited and no e-mail has been sent
                            // for this movement yet. A resend skips rendering and sends with null
                            // Report bytes.
                            if (movimentacaoDto.ConditionNfse.CanBePrinted() && !movimentacaoDto.ConditionNfse.CanEditXmlNfse() && movimentacaoDto.ContadorEmailEnviado == 0)
                            {
                                // tipo 2 travels to EnviarEmailDto.Tipo together with the rendered
                                // report.
                                tipo = 2;
                                
                                // A new RelatorioService registers the service-invoice report type
                                // before loading a report by name. The name depends on the
                                // ImprimirRpsGestao setting, the same choice made again for
                                // NomeReport in the send DTO.
                                var relatorioService = new RelatorioService();
                                relatorioService.RegistrarReport(typeof(NotaFiscalServicoReport));

                                var namereportrps = DadosSistema.ConfiguracaoDto.Servicos.ImprimirRpsGestao.Valor ? DadosSistema.ConfiguracaoDto.Servicos.NomesPossiveisReports.NotaFiscalServicoReportType.Imprimir<string>() :
                                    DadosSistema.ConfiguracaoDto.Servicos.NomesPossiveisReports.NotaServicoReportRps.Imprimir<string>();

                                var report = relatorioService.CarregarReportPorNome(namereportrps);

                                // Report parameters go through Notify with the user's profile and
                                // id. ExergarTipoImposto is true only when the company has a
                                // municipal NFSe tax type and
                                // TipoEmpresaTributacaoSimplesNacional() returns true for it.
                                relatorioService.Notify(notificationType: NotificationType.ParametrosReport,
                                    perfil: DadosSistema.UsuarioAutenticado.ObterPerfil().Id,
                                    usuario: DadosSistema.UsuarioAutenticado.Id,
                                    parametros: new object[] {
                                        new ReportParameterDto { Informacao = new
                                            NotaFiscalServicoReportDto {
                                                MovimentacaoId = movimentacaoDto.Id, ExergarTipoImposto =
                                                DadosSistema.Empresa.TipoTributacaoNfseMunicipal.IsNotNull() && DadosSistema.Empresa.TipoTributacaoNfseMunicipal.TipoEmpresaTributacaoSimplesNacional() }
                                        }
                                    });
                                // The DevExpress report's print-status dialog is turned off and
                                // its document is created before ExportarPdf reads it.
                                report.ShowPrintStatusDialog = false;
                                report.CreateDocument();

                                relatorioNotaFiscalServico = relatorioService.ExportarPdf(report);
                                // This name survives the fallback below because it already has
                                // content.
                                nomeArquivoDanfeNFCe = "NFSe.pdf";
                            }
                            break;

                        // Other movement types attach "FATURA_<IdUnico>.pdf" when Entrada ==
                        // false, so IdUnico 123 gives "FATURA_123.pdf"; otherwise the list is
                        // empty. An empty list is later sent as a null Contexto.
                        default:

                            contexto = movimentacaoDto.Entrada == false ?
                                new BindingList<string> { string.Format("{0}_{1}.pdf", "FATURA", movimentacaoDto.IdUnico) } : new BindingList<string>();
                            break;
                    }

                    #endregion Obter Arquivos em Anexo


                    #region EmailFaturamentoService

                    // The third argument is true only when the NFSe can be printed and exported
                    // and its XML is no longer editable. The service's Option flag, read below,
                    // gates both integrated-supplier branches.
                    var emailFaturamentoService = new EmailFaturamentoService(condominio, Utils.ObterMensagemEnvioEmail(movimentacaoDto),
                    (movimentacaoDto.ConditionNfse.CanBePrinted() && movimentacaoDto.ConditionNfse.CanBeExported() && !movimentacaoDto.ConditionNfse.CanEditXmlNfse()), movimentacaoDto.IdUnico);

                    var sistemaIntegrado = DadosSistema.ConfiguracaoDto.Integracao.SistemaIntegrado.Valor.Imprimir<string>();

                    var mensagemPersonalizada = movimentacaoDto.ObterMensagemPersonalizada();

                    #region FormatarNomeArquivos

                    // The name "NFSe.pdf" is kept when the report was rendered; otherwise the file
                    // name is derived from the movement.
                    nomeArquivoDanfeNFCe = nomeArquivoDanfeNFCe.PossuiConteudo() ? nomeArquivoDanfeNFCe
                                            : movimentacaoDto.ObterNomeArquivoDaNfe();

                    #endregion

                    #region FornecedoresIntegrados

                    // Set to true only when a supplier message is built in the branch below; it is
                    // sent as IntegracaoFornecedorIntegrado.
                    var integracaoFornecedorIntegrado = false;

                    // With Option on and no custom message on the movement, the e-mail service is
                    // asked for an integrated-supplier message. Any non-null result becomes the
                    // custom message.
                    if (emailFaturamentoService.Option == true && mensagemPersonalizada == null)
                    {
                        var mensagem = await emailFaturamentoService.EnviarMensagemFornecedorIntegrado(movimentacaoDto);

                        if (mensagem != null)
                        {
                            var convenio = await _service.Canal(c => c.ObterConvenioAsync(movimentacaoDto.Pessoa.Codigo));

                            // Special case for one supplier message type. Its receipt line is
                            // filled only when the person's name, with spaces removed and
                            // lowercased, contains the keyword in the code and the person's
                            // agreement is not inactive.
                            if(mensagem is MensagemIFoodDto && movimentacaoDto.Pessoa.Nome.Replace(" ", "").ToLower().Contains("ifood") && !convenio.Inativo)
                            {
                                var mensagemIFood = (MensagemIFoodDto)mensagem;
                                // Receipt numbers already stored in the movement parameters are
                                // preferred. When they are absent, the service is asked for
                                // commitment-note numbers for the message's movements, joined as
                                // "Nota de Empenho: N" entries separated by ", ".
                                var numerorecibo = movimentacaoDto.Parametros?.ToJsonObject<PersonalizacaoParametrosMovimentacaoDto>()?.NumerosRecibosIFood;

                                if (numerorecibo.IsNull())
                                {
                                    var (sucessosempenho, resultadosempenho) = _service.Canal(x => x.ObterNumerosEmpenho(mensagemIFood.Movimentacoes?.Select(x => x.Id)?.ToList())).ResultWithStatus();
                                    if (sucessosempenho && resultadosempenho.PossuiConteudo())
                                        numerorecibo = string.Join(", ", resultadosempenho.Select(x => "Nota de Empenho: " + x.NumeroNotaEmpenho));
                                }

                                // The last fallback joins each movement's Recibo; receipts 10 and
                                // 11 give "Recibo: 10, Recibo: 11".
                                mensagemIFood.Numerorecibo = numerorecibo.PossuiConteudo() ? numerorecibo : string.Join(", ", mensagemIFood.Movimentacoes.Select(r => "Recibo: " + r.Recibo));
                            }

                            mensagemPersonalizada = mensagem;

                            integracaoFornecedorIntegrado = true;
                        }
                    }

                    else
                    {
                        // This branch does its work only when Option is on and a custom message
                        // already exists. It then rebuilds the supplier message, with true as the
                        // second argument, if the stored parameters flag the supplier reply as not
                        // automatic.
                        if (emailFaturamentoService.Option == true && movimentacaoDto.Parametros.PossuiConteudo())
                        {
                            var parametros = movimentacaoDto.Parametros?.ToJsonObject<PersonalizacaoParametrosMovimentacaoDto>();

                            if (parametros.MensagemPersonalizadaEmailFornecedorIntegrado.EmailRespostaNaoAutomatico.IsNotNull()
                                && parametros.MensagemPersonalizadaEmailFornecedorIntegrado.EmailRespostaNaoAutomatico == true)
                                mensagemPersonalizada =
                                    await emailFaturamentoService.EnviarMensagemFornecedorIntegrado(movimentacaoDto, true);
                        }
                    }

                    #endregion

                    // The single send call. The attachment fields come from the switch above, and
                    // an empty Contexto list becomes null. QuantidadeAssinaturaEmail is awaited
                    // from the service before the DTO is complete.
                    var (success, mensagemEnvio) = await emailFaturamentoService.EnviarEmail(new EnviarEmailDto
                    {
                        Email = movimentacaoDto.Pessoa.Email,
                        MovimentacoesDto = new List<MovimentacaoBaseDto> { movimentacaoDto },
                        Report = relatorioNotaFiscalServico,
                        NomeReport = DadosSistema.ConfiguracaoDto.Servicos.ImprimirRpsGestao.Valor ? DadosSistema.ConfiguracaoDto.Servicos.NomesPossiveisReports.NotaFiscalServicoReportType.Imprimir<string>() :
                            DadosSistema.ConfiguracaoDto.Servicos.NomesPossiveisReports.NotaServicoReportRps.Imprimir<string>(),
                        NomeArquivoNFCe = nomeArquivoDanfeNFCe,
                        Contexto = contexto != null && contexto.Count > 0 ? contexto : null,
                        PalavrasConvertida = true,
                        Tipo = tipo,
                        SistemaIntegrado = sistemaIntegrado,
                        MensagemPersonalizadaEmailIntegrado = mensagemPersonalizada,
                        IntegracaoFornecedorIntegrado = integracaoFornecedorIntegrado,
                        QuantidadeAssinaturaEmail = await _service.Canal(x => x.ObterQuantidadeAssinaturaComErrosEnvio())
                    });

                    // Failed send: the slot is released and, for manual sends, the service's
                    // message is shown as an error. The movement parameters are left unchanged.
                    if (!success)
                    {
                        _semaforoEnvioEmail.Release();
                        if (!envioAutomatico)
                            _ = _notificacao.Executar(new Notificacao($"{mensagemEnvio}").Erro(), posicaoCursor);

                        return;
                    }

                    #endregion

                    #region PersonalizacaoParametrosEmail

                    // The parameters are read again from the movement, replacing the object used
                    // earlier. After a successful send the cancellation marks, the activity name
                    // and the individual-file fields are reset.
                    if (movimentacaoDto.IsNull() || movimentacaoDto.Parametros.NaoPossuiConteudo())
                        personalizacaoParametrosMovimentacao = new PersonalizacaoParametrosMovimentacaoDto();

                    else
                        personalizacaoParametrosMovimentacao = movimentacaoDto.Parametros.ToJsonObject<PersonalizacaoParametrosMovimentacaoDto>();

                    personalizacaoParametrosMovimentacao.CanceladoEmailFaturamento = false;
                    personalizacaoParametrosMovimentacao.OrigemCancelamentoEmailFaturamento = null;
                    personalizacaoParametrosMovimentacao.ActivityNameEmail = null;
                    personalizacaoParametrosMovimentacao.ArquivoIndividual = "";
                    personalizacaoParametrosMovimentacao.ContemArquivoUnicoDownload = false;

                    // ArquivoIndividual was just set to empty, so for an outgoing movement the
                    // first alternative reduces to a transaction month lower than the current
                    // month; a movement without a shift also qualifies. Only month numbers are
                    // compared, so December against a January current date does not qualify (12 <
                    // 1 is false).
                    if (movimentacaoDto.Entrada == false &&
                        ((movimentacaoDto.DataTransacao.Month < FormatadorData.ObterDataAtual().Month &&
                        (personalizacaoParametrosMovimentacao.ArquivoIndividual.IsNotNull() && personalizacaoParametrosMovimentacao.ArquivoIndividual.NaoPossuiConteudo())
                        || movimentacaoDto.MovimentacaoComTurno == false)))
                    {
                        await movimentacaoDto.ConverterComplementoFaturaIndividual(personalizacaoParametrosMovimentacao, condominio);
                    }

                    // The updated parameters are written back to the movement before the later
                    // steps serialize it.
                    movimentacaoDto.Parametros = personalizacaoParametrosMovimentacao.ToJson();

                    #endregion

                    // Send details are saved only when contexto is not null, which happens only in
                    // the default case, and when Option is not false or a custom message exists.
                    // The first path returned for the individual file is stored.
                    if ((emailFaturamentoService.Option != false || mensagemPersonalizada != null) && contexto != null)
                    {
                        var caminhoArquivos = "";

                        var path = await _service.Canal(c => c.ObterCaminhoArquivoPdfAsync(personalizacaoParametrosMovimentacao.ArquivoIndividual, 
                        personalizacaoParametrosMovimentacao.ApenasComplemento));
                        caminhoArquivos = path.FirstOrDefault();

                        _ = await _service.Canal(x => x.SalvarInformacoesEnvioAsync(caminhoArquivos, movimentacaoDto.ToDto(), 
                        movimentacaoDto.Pessoa, movimentacaoDto.DescricaoDataTransacao.Descricao, mensagemEnvio, condominio.ToDto()));
                    }

                    // History is added only for manual sends. The helper is async void, so it runs
                    // on without being awaited.
                    if (envioAutomatico == false)
                    {
                        AdicionarHistoricoEmailEnviado(movimentacaoDto.Pessoa.Email, movimentacaoDto);
                    }

                    // Merged for both manual and automatic sends and, like the earlier merge, not
                    // awaited.
                    _ = _service.Canal(x => x.MesclarParametrosAlterados(movimentacaoDto.ToDto(personalizacaoParametrosMovimentacao.ToJson())));

                    if (!envioAutomatico)
                    {
                        const string status = "Enviado com sucesso!";

                        // Utils.ExibirMensagemEnvioEmail decides for this movement whether the
                        // success notice appears.
                        if (Utils.ExibirMensagemEnvioEmail(movimentacaoDto))
                        {
                            _ = _notificacao.Executar(new Notificacao($"E-mail(s) do cliente {movimentacaoDto.Pessoa.Nome + " " + status}").Confirmacao(), posicaoCursor);
                        }
                    }

                    // The normal exit releases the slot taken at the top.
                    _semaforoEnvioEmail.Release();
                    return;
                }
                catch
                {
                    // Failures inside the inner block release the slot and end quietly, with no
                    // notice.
                    _semaforoEnvioEmail.Release();
                    return;
                }
            }
            catch
            {
                // The outer catch covers failures outside the inner block, such as reading the
                // cursor position, and also ends quietly.
                return;
            }
        }

        /// <summary>
        /// Async void wrapper, so EnviarEmail can record history without awaiting it;
        /// AdicionarHistorico handles its own errors.
        /// </summary>
        private async void AdicionarHistoricoEmailEnviado(string email, MovimentacaoBaseDto movimentacaoDto)
        {
            await AdicionarHistorico($"E-mail enviado com sucesso para {email}", movimentacaoDto);
        }

        /// <summary>
        /// Adds a timeline entry to the movement. The timeline is taken from the Espelho when
        /// present, or else from the service's boleto-timeline lookup for the origin movement.
        /// </summary>
        protected async Task AdicionarHistorico(string observacao, MovimentacaoBaseDto movimentacaoDto)
        {
            try
            {
                var boletoTimeline = await _service.Canal(c => c.ObterBoletosTimelineAsync(movimentacaoDto.Espelho?.MovimentacaoOrigemId, observacao));

                var timeline = (movimentacaoDto.Espelho?.Timeline).IsNotNull() ? movimentacaoDto.Espelho?.Timeline : boletoTimeline;
                
                // When the Espelho allows online boletos and there is no timeline, or its insert
                // metadata reports zero receivables, the observation is replaced by the configured
                // timeline error text.
                observacao = movimentacaoDto.Espelho?.PermissaoBoletoGerenciaNet == true
                             && (timeline == null
                             || timeline != null
                             && timeline.Insert?.Metadata != null
                             && timeline.Insert?.Metadata.ContasAReceber == 0) ? DadosSistema.ConfiguracaoDto.Financeiro.TimelineError.Valor : observacao;

                var idMovimentacao = movimentacaoDto.Espelho?.MovimentacaoOrigemId.IsNotNull() == true
                                      && movimentacaoDto.Espelho?.PermissaoBoletoGerenciaNet == true
                                      || movimentacaoDto.Espelho?.MovimentacaoOrigemId.IsNotNull() == true
                                      && movimentacaoDto.MovimentacaoOrigem?.BoletoInterEmitido == true ? movimentacaoDto.Espelho?.MovimentacaoOrigemId : movimentacaoDto.Id;

                // Each entry gets the "Emissão de boleto online. " prefix and a UTC timestamp from
                // FormatadorData's current date.
                var timelineObservacao = new TimelineObservacaoDto
                {
                    Mensagem = "Emissão de boleto online. " + observacao,
                    DataTimeHistory = FormatadorData.ObterDataAtual().ToUniversalTime()
                };

                // The entry is written under the movement's own Id.
                await movimentacaoDto.Canal(z => z.AdicionarHistoricoMovimentacaoPorIdAsync(movimentacaoDto.Id, timelineObservacao));
            }
            catch
            {
                // Any failure is swallowed, so a history error does not reach the caller.
                return;
            }
        }
        #endregion

        #region Pesquisa Dessereferencia

        /// <summary>
        /// Search-box tooltip. The \n sequences break lines, and the text describes combined
        /// searches and pipe-separated document lists.
        /// </summary>
        public string ToolTipPesquisa => "Aqui você pode pesquisar por:\nNúmero do contrato, todos" +
                                         " os campos disponíveis na busca de pessoas, entre outros...\nVocê ainda pode fazer " +
                                         "combinações de pesquisa, por exemplo:\nDigite 'número do contrato + qualquer palavra " +
                                         "do nome' para retornar cadastros que combinem essas palavras.\nDigite 'número do contrato'|" +
                                         "'documento' para buscar por 2 ou mais documentos simultaneamente.";

        /// <summary>
        /// Editing also requires that the selected contract is not cancelled. Itens.Selecionado.Dto
        /// is read directly, so a current selection is assumed once base allows editing.
        /// </summary>
        public override bool PodeEditar()
        {
            return base.PodeEditar() && !Itens.Selecionado.Dto.Cancelado;
        }

        #endregion

        #region Geração de Faturas Fiscais

        /// <summary>
        /// Bulk invoicing is offered only in the "ativos" context, with nothing selected and with
        /// the PermitirFaturarContrato right.
        /// </summary>
        public bool PodeFaturarTudo()
        {
            var contexto = Pesquisa?.Contexto?.Descricao;

            return Itens.IsNotNull()
                && contexto.Equals("ativos")
                && !ItensSelecionados.Any()
                && DadosSistema.VerificarPermissao<GestaoContrato, PermitirFaturarContrato>();
        }

        /// <summary>
        /// Same rule as PodeFaturarTudo, but checked against the PermitirGerarFaturaFiscal right.
        /// </summary>
        public bool PodeGerarTodasFaturaFiscal()
        {
            var contexto = Pesquisa?.Contexto?.Descricao;

            return Itens.IsNotNull()
                && contexto.Equals("ativos")
                && !ItensSelecionados.Any()
                && DadosSistema.VerificarPermissao<GestaoContrato, PermitirGerarFaturaFiscal>();
        }

        /// <summary>
        /// Requires a valid current row and a selection in which not every contract is cancelled
        /// and all end today or later. At least one selected contract must be active and at least
        /// one must have FaturaFiscal, the current row must have services, and the right must be
        /// granted. Because Any and All are mixed, a selection of one active fiscal contract and
        /// one inactive non-fiscal one still passes.
        /// </summary>
        public bool PodeGerarFaturaFiscalSelecionados()
        {
            if (Itens.IsNotNull() && Itens.SelecionadoValido && !ItensSelecionados.All(x => x.Cancelado)
                && ItensSelecionados.All(x => x.DataFinal.Date >= DateTime.Now.Date) && ItensSelecionados.Any(x => x.Ativo) &&
                ItensSelecionados.Any(x => x.FaturaFiscal) && Itens.Selecionado.Dto.Servicos.Any() &&
                DadosSistema.VerificarPermissao<GestaoContrato, PermitirGerarFaturaFiscal>())
            {
                // Always true here, because the earlier Any checks already need a non-empty
                // selection.
                return ItensSelecionados.Any();
            }

            return false;
        }

        /// <summary>
        /// Invoices the selected fiscal contracts after a confirmation, then opens the receipts
        /// list filtered by the returned references.
        /// </summary>
        public async Task GerarFaturasFiscaisContratosSelecionados()
        {
            try
            {
                ThreadPrincipal.Executar(() => LoaderProcessoService.MostrarLoader("Gerando faturas fiscais..."));

                MessageBoxResult mensagem;
                // Lazy query over the selection. Each Count re-runs it, and so does building the
                // DTOs, so the selection must not change while this method runs.
                var contratosFaturaFiscal = ItensSelecionados.Where(x => x.FaturaFiscal);

                if (contratosFaturaFiscal.Count() == 1)
                {
                    var contratoSelecionado = contratosFaturaFiscal.FirstOrDefault();

                    // A last-billing date of DateTime.MinValue is treated as no earlier billing
                    // and gets the plain question; any other date is shown in the question.
                    mensagem = contratoSelecionado.DataUltimoFaturamento == DateTime.MinValue
                        ? DialogoFactory.MostrarDialogoSimNao("Deseja gerar fatura do contrato selecionado?")
                        : DialogoFactory.MostrarDialogoSimNao($"Último faturamento em {contratoSelecionado.DataUltimoFaturamento.FormatarData(FormatoData.Redate)}, tem certeza que deseja gerar fatura do contrato selecionado?");
                }
                else if (contratosFaturaFiscal.Count() > 1)
                {
                    // With several contracts, those last billed in the current month and year are
                    // listed. If 2 of 5 were billed this month, two "Número: … Último faturamento:
                    // …" lines come before the question.
                    var contratosFaturadosMesAtual = contratosFaturaFiscal.Where(x => x.DataUltimoFaturamento.Month.Equals(DateTime.Now.Month)
                                                          && x.DataUltimoFaturamento.Year.Equals(DateTime.Now.Year));

                    if (contratosFaturadosMesAtual.Any())
                    {
                        var nomesEDatasDasPessoas = HelperString.LinhasParaTexto(contratosFaturadosMesAtual.Select(contrato =>
                            $"Número: {contrato.NumeroContrato} Último faturamento: {contrato.DataUltimoFaturamento.FormatarData(FormatoData.Redate)}\n").ToArray());

                        mensagem = DialogoFactory.MostrarDialogoSimNao("Contratos selecionados:\n" +
                                                                       $"{nomesEDatasDasPessoas}" + "Tem certeza que deseja gerar fatura do(s) contrato(s) selecionado(s)?");
                    }
                    else
                    {
                        mensagem = DialogoFactory.MostrarDialogoSimNao("Deseja gerar fatura dos contratos selecionados?");
                    }
                }
                else
                {
                    mensagem = DialogoFactory.MostrarDialogoSimNao("Deseja gerar fatura dos contratos selecionados?");
                }

                // Any answer other than Yes stops here; the finally block still hides the loader.
                if (mensagem != MessageBoxResult.Yes)
                {
                    return;
                }

                var recebimentosReferencia = new Lista<string>();
                // Only selected contracts with FaturaFiscal are converted. CriarFaturasFiscais
                // returns one reference per successful creation.
                recebimentosReferencia.Adicionar(await CriarFaturasFiscais(contratosFaturaFiscal.Select(x => new ContratoValidoDto
                {
                    Pessoa = x.Pessoa,
                    Tecnico = x.Tecnico,
                    Servicos = x.Servicos,
                    ContratoReferencia = x.Id,
                    EspeciePagamento = x.EspeciePagamento,
                    PlanoConta = x.PlanoConta,
                    CentroCusto = x.CentroCusto,
                    DiaVencimentoFinanceiro = x.DiaVencimentoFinanceiro,
                    NumeroContrato = x.NumeroContrato,
                    Conta = x.Conta
                })));

                // When financial access needs an open shift and none is open, the invoices stay
                // created but no navigation or confirmation follows.
                if (DadosSistema.ConfiguracaoDto.Geral.PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto.Valor && !DadosSistema.TurnoAberto)
                {
                    return;
                }

                // Opens the receipts list with an Identificador parameter made of the references
                // joined by "|"; references 15 and 16 give "15|16".
                var comando = new SelecaoCommandParameter<RecebimentoDto>("RecebimentoListaView", x => { }, true);

                comando.AdicionarParametro("Identificador", string.Join("|", recebimentosReferencia.Itens));

                NavegarCommand.Execute(comando);

                // The Navigated handler is attached after the navigation command runs.
                NavigationService.Navigated += NavigationServiceOnNavigated;

                // Zero or one reference shows "Fatura gerada!"; more show the count.
                DialogoFactory.MostrarDialogoConfirma(recebimentosReferencia.Itens.Count <= 1
                    ? "Fatura gerada!"
                    : $"Foram geradas {recebimentosReferencia.Itens.Count} faturas!");
            }
            catch (Exception ex)
            {
                // The error is written to the console and rethrown to the caller.
                Console.WriteLine(ex);
                throw;
            }
            finally
            {
                // Hides the loader on every exit, including the early returns.
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Invoices all valid fiscal contracts: the selection when more than one row is selected,
        /// otherwise every locally loaded row.
        /// </summary>
        private async Task GerarFaturaFiscalTodosContratos()
        {
            try
            {
                ThreadPrincipal.Executar(() => LoaderProcessoService.MostrarLoader("Gerando faturas fiscais..."));

                // Exactly one selected row does not count as a selection here, so all loaded rows
                // are used instead.
                var contratos = ItensSelecionados.Count() > 1 ? ItensSelecionados : Itens.Local.Itens;

                // A contract is valid when it is fiscal, not cancelled, active and ends today or
                // later. The result is built once as an array, so later checks do not re-query.
                var contratosValidosFaturaFiscal = contratos.Where(x => x.FaturaFiscal.Equals(true)
                                                                        && x.Cancelado.Equals(false)
                                                                        && x.Ativo.Equals(true)
                                                                        && x.DataFinal.Date >= DateTime.Now.Date).Select(x => new ContratoValidoDto
                                                                        {
                                                                            Pessoa = x.Pessoa,
                                                                            Tecnico = x.Tecnico,
                                                                            Servicos = x.Servicos,
                                                                            ContratoReferencia = x.Id,
                                                                            EspeciePagamento = x.EspeciePagamento,
                                                                            PlanoConta = x.PlanoConta,
                                                                            CentroCusto = x.CentroCusto,
                                                                            DiaVencimentoFinanceiro = x.DiaVencimentoFinanceiro,
                                                                            NumeroContrato = x.NumeroContrato,
                                                                            Conta = x.Conta
                                                                        }).ToArray();

                // Nothing valid: the user is told and nothing is navigated.
                if (contratosValidosFaturaFiscal.Any().Equals(false))
                {
                    DialogoFactory.MostrarDialogoConfirma("Nenhum contrato para faturar!");
                }
                else
                {
                    MessageBoxResult mensagem;

                    // The warning lists contracts billed this month from the whole candidate set,
                    // including fiscal ones left out above as invalid.
                    if (contratos.Any(x => x.FaturaFiscal == true && x.DataUltimoFaturamento.Month == DateTime.Now.Month && x.DataUltimoFaturamento.Year == DateTime.Now.Year))
                    {
                        var contratosFaturadosMesAtual = contratos.Where(x => x.FaturaFiscal == true && x.DataUltimoFaturamento.Month == DateTime.Now.Month && x.DataUltimoFaturamento.Year == DateTime.Now.Year);

                        // A MinValue date is printed as "-" instead of a formatted date.
                        var mensagemPessoas = HelperString.LinhasParaTexto(contratosFaturadosMesAtual.Select(contrato =>
                            $"Número: {contrato.NumeroContrato} Último faturamento: {(contrato.DataUltimoFaturamento.IsNotNull() && contrato.DataUltimoFaturamento != DateTime.MinValue ? contrato.DataUltimoFaturamento.FormatarData(FormatoData.Redate) : "-")}\n").ToArray());

                        mensagem = DialogoFactory.MostrarDialogoSimNao($"Contratos faturados no mês atual:\n{mensagemPessoas}Tem certeza que deseja gerar fatura de todos os contratos?");
                    }
                    else
                    {
                        mensagem = DialogoFactory.MostrarDialogoSimNao("Deseja gerar fatura de todos os contratos?");
                    }

                    if (mensagem.Equals(MessageBoxResult.Yes))
                    {
                        var recebimentosReferencia = new Lista<string>();
                        recebimentosReferencia.Adicionar(await CriarFaturasFiscais(contratosValidosFaturaFiscal));

                        // Same open-shift gate as in the selected-contracts path.
                        if (DadosSistema.ConfiguracaoDto.Geral.PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto.Valor && !DadosSistema.TurnoAberto)
                        {
                            return;
                        }

                        var comando = new SelecaoCommandParameter<RecebimentoDto>("RecebimentoListaView", x => { }, true);

                        comando.AdicionarParametro("Identificador", string.Join("|", recebimentosReferencia.Itens));

                        NavegarCommand.Execute(comando);

                        NavigationService.Navigated += NavigationServiceOnNavigated;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        public bool Ativo
        {
            get => GetProperty(() => Ativo);
            set => SetProperty(() => Ativo, value);
        }

        /// <summary>
        /// Expands each contract into billing entries and creates a fiscal invoice for each. It
        /// returns the references of the creations the service reported as successful. Failures are
        /// skipped without notice, so the result can be shorter than the number of entries.
        /// </summary>
        public async Task<IEnumerable<string>> CriarFaturasFiscais(IEnumerable<ContratoValidoDto> contratos)
        {
            var listaContratos = new List<ContratoValidoDto>();

            foreach (var contrato in contratos)
            {
                // The periodicity record, together with the contract's person and account, picks
                // the condominium. A condominium that is found replaces the person on the DTO that
                // was passed in.
                var movimentacaoPericodicidadeContratoDto = await _service.Canal((x) => x.ObterMovimentacaoPeriodicidadeContratoAsync(contrato.ContratoReferencia));
                var condominio = DadosSistema.ObterCondominio(contrato.Pessoa, contrato.Conta, movimentacaoPericodicidadeContratoDto);

                if (condominio != null)
                {
                    contrato.Pessoa = condominio.Pessoa;
                }

                // Fatura apartamentos = 1;
                if (movimentacaoPericodicidadeContratoDto != null 
                    && movimentacaoPericodicidadeContratoDto.TipoOrdenacao == 1)
                {
                    // Per-person expansion: each person from Utils.OrdenarPessoa gets a clone of
                    // the contract with that person and their ordered services. The clone also
                    // carries the apartment and block notes, empty when null.
                    var pessoas = Utils.OrdenarPessoa(contrato.Id);

                    foreach (var pessoa in pessoas)
                    {
                        var servicos = Utils.OrdenarServicoContrato(pessoa);
                        var contratoAdd = (ContratoValidoDto)contrato.Clone();

                        contratoAdd.Id = contrato.Id;
                        contratoAdd.ObservacaoApartamentoFatura =
                            (pessoa.ObservacaoApartamentoFatura.IsNotNull()) ? pessoa.ObservacaoApartamentoFatura : "";
                        contratoAdd.ObservacaoBlocoFatura =
                            (pessoa.ObservacaoBlocoFatura.IsNotNull()) ? pessoa.ObservacaoBlocoFatura : "";
                        contratoAdd.Servicos = servicos.ToList();
                        contratoAdd.Pessoa = pessoa.Pessoa;
                        contratoAdd.DiaVencimentoFinanceiro = contrato.DiaVencimentoFinanceiro;
                        // The parameter object carries the person's block, the personal note and
                        // an orientation: an Orientacao of 0 becomes Retrato, and any other value
                        // is cast to TipoOrientacao.
                        contratoAdd.Parametro = new PersonalizacaoParametrosMovimentacaoDto 
                        { 
                            BlocoPessoa = pessoa.BlocoPessoa, 
                            Orientacao = (pessoa.Orientacao != 0 ? (TipoOrientacao)pessoa.Orientacao : TipoOrientacao.Retrato),
                            ObservacaoPersonalizadaNaMovimentacao = pessoa.ObservacaoPersonalizada,
                        };

                        listaContratos.Add(contratoAdd);
                    }
                }
                else
                {
                    // Without per-person ordering the contract is billed as it is.
                    listaContratos.Add(contrato);
                }
            }

            var recebimentos = new List<string>();

            // Creation is sequential, with one awaited service call per entry in expansion order.
            foreach (var contrato in listaContratos)
            {
                var (sucesso, resultado) = await _service.Canal((x) => x.CriarFaturasFiscaisPorContratosUpdateAsync(contrato));

                if (sucesso)
                {
                    recebimentos.Add(resultado.ToString());
                }
            }

            return recebimentos;
        }

        /// <summary>
        /// Bills contracts without FaturaFiscal. The candidates are the selection or, when nothing
        /// is selected, the loaded rows that are active, not cancelled and not yet ended. The last
        /// billed movement and competence are first brought in line with the service. The user may
        /// then choose automatic or manual personalized invoicing when a manual remittance covers
        /// any candidate.
        /// </summary>
        public async Task FaturarTodosContratos()
        {
            try
            {
                // Unlike the fiscal path, one selected row counts as a selection here. The
                // fallback filter is the fiscal validity rule without the FaturaFiscal test.
                var contratosSelecionados = ItensSelecionados.Any() ? ItensSelecionados : Itens.Local.Itens.Where(x => x.Ativo == true && x.Cancelado == false && x.DataFinal.Date >= DateTime.Now.Date);

                var contratosSemFaturaFiscal = contratosSelecionados.Count(x => x.FaturaFiscal == false);

                if (contratosSemFaturaFiscal > 0)
                {
                    // For invoices the service already has for these contracts, each matched
                    // contract gets its last billed movement and competence copied and is saved
                    // with AtualizarAsync, one awaited call at a time.
                    var resultado = await _service.Canal(x => x.ObterFaturasSemContratoAsync(contratosSelecionados.Where(x => x.FaturaFiscal == false).Select(x => x.Id)));

                    if (resultado.PossuiConteudo())
                    {
                        foreach (var faturaSemContrato in resultado)
                        {
                            if (contratosSelecionados.FirstOrDefault(x => x.Id == faturaSemContrato.ContratoId) is GestaoContratoDto contratoEspecifico)
                            {
                                contratoEspecifico.UltimoMovimentacaoFaturada = faturaSemContrato.CodigoOriginal;
                                contratoEspecifico.UltimaCompetenciaFaturada = faturaSemContrato.Competencia;

                                _ = await _service.Canal(x => x.AtualizarAsync(contratoEspecifico));
                            }
                        }
                    }

                    // A second pass over the same non-fiscal ids asks for periodicity movements.
                    // Only entries with CancelSchedule false update their contract, set
                    // ForcarTrocaMovimentacaoFaturada and save it.
                    var movimentacaoPeriodicidadeContratoDtos = contratosSelecionados.Where(x => x.FaturaFiscal == false).Select(x => x.Id).ToArray();

                    if (movimentacaoPeriodicidadeContratoDtos.Any())
                    {
                        var resultadoMovimentacoesPeriodicidadeContrato = await _service.Canal(x => x.ObterMovimentacoesPeriodicidadeContratoAsync(movimentacaoPeriodicidadeContratoDtos));

                        if (resultadoMovimentacoesPeriodicidadeContrato.PossuiConteudo())
                        {
                            foreach (var movimentacaoComProblema in resultadoMovimentacoesPeriodicidadeContrato)
                            {
                                if(movimentacaoComProblema.CancelSchedule is false)
                                {
                                    if (contratosSelecionados.FirstOrDefault(x => x.Id == movimentacaoComProblema.ContratoId) is GestaoContratoDto contratoEspecifico)
                                    {
                                        contratoEspecifico.UltimoMovimentacaoFaturada = movimentacaoComProblema.CodigoOriginal;
                                        contratoEspecifico.UltimaCompetenciaFaturada = movimentacaoComProblema.Competencia;
                                        contratoEspecifico.ForcarTrocaMovimentacaoFaturada = true;

                                        _ = await _service.Canal(x => x.AtualizarAsync(contratoEspecifico));
                                    }
                                }
                            }
                        }
                    }
                }

                // No candidates: the user is told and nothing is billed.
                if (!contratosSelecionados.Any())
                {
                    DialogoFactory.MostrarDialogoConfirma("Nenhum contrato para faturar!");
                }
                else
                {
                    // If any manual personalized remittance lists one of the candidates, the user
                    // chooses. Yes ("Automático") runs the service-invoice path and No ("Manual
                    // Personalizada") runs FaturarTodosContratosManual. Any other result does
                    // nothing, and in every case the method returns.
                    var remessasNotaFiscalManualPersonalizadas = await _service.Canal(c => c.ObterRemessasNotaFiscalManualPersonalizadaAsync());

                    if (remessasNotaFiscalManualPersonalizadas.PossuiConteudo()
                        && remessasNotaFiscalManualPersonalizadas.Any(c => c.Contratos.PossuiItens() && c.Contratos.Select(x => x.ContratoId).Intersect(contratosSelecionados.Select(x => x.Id)).Any()))
                    {
                        var result = DialogoFactory.MostrarDialogoSimOuNao("Gerar faturas com emissão de nota automático ou manual personalizada?", "Automático", "Manual Personalizada");

                        if (result == MessageBoxResult.Yes)
                        {
                            await FaturarTodosContratosNotaServico(contratosSelecionados.Where(contrato => contrato.FaturaFiscal == false).ContratosValidos());
                        }
                        else if (result == MessageBoxResult.No)
                        {
                            await FaturarTodosContratosManual();
                        }

                        return;
                    }

                    // Default: service-invoice billing of the non-fiscal candidates after
                    // ContratosValidos converts them.
                    await FaturarTodosContratosNotaServico(contratosSelecionados.Where(contrato => contrato.FaturaFiscal == false).ContratosValidos());
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
            finally
            {
                // Hides the loader that the called billing path showed.
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// On a background task, creates an outgoing movement with invoice for each contract, or
        /// for each person when per-person ordering applies. It then transmits the generated
        /// service invoices and opens the outgoing-movements list filtered by the new references.
        /// </summary>
        public async Task FaturarTodosContratosNotaServico(IEnumerable<ContratoValidoDto> contratosValidos)
        {
            try
            {
                // Both collections hold the same references: the queue feeds the navigation filter
                // and the list feeds transmission. 30 is only the starting capacity; the queue
                // grows past it.
                var movimentacoesReferencias = new Queue<string>(30);
                var referenciasGeradas = new List<string>();

                await Task.Run(async () =>
                {
                    // The loader is shown through ThreadPrincipal because this lambda runs on a
                    // thread-pool thread.
                    ThreadPrincipal.Executar(() => LoaderProcessoService.MostrarLoader("Gerando faturas..."));

                    foreach (var contrato in contratosValidos)
                    {
                        var movimentacaoPericodicidadeContratoDto = await _service.Canal((x) => x.ObterMovimentacaoPeriodicidadeContratoAsync(contrato.ContratoReferencia));
                        var condominio = DadosSistema.ObterCondominio(contrato.Pessoa, contrato.Conta, movimentacaoPericodicidadeContratoDto);

                        if (condominio != null)
                        {
                            contrato.Pessoa = condominio.Pessoa;
                        }

                        // Fatura apartamentos = 1;
                        if (movimentacaoPericodicidadeContratoDto != null 
                            && movimentacaoPericodicidadeContratoDto.TipoOrdenacao == 1)
                        {
                            var pessoas = Utils.OrdenarPessoa(contrato.Id);

                            foreach (var pessoa in pessoas)
                            {
                                var contratoAdd = (ContratoValidoDto)contrato.Clone();
                                contratoAdd.Id = contrato.Id;
                                contratoAdd.ObservacaoApartamentoFatura = (pessoa.ObservacaoApartamentoFatura.IsNotNull()) ? pessoa.ObservacaoApartamentoFatura : "";
                                contratoAdd.ObservacaoBlocoFatura = (pessoa.ObservacaoBlocoFatura.IsNotNull()) ? pessoa.ObservacaoBlocoFatura : "";
                                // When the person does not change service values, the person gets
                                // the contract's services for their block plus those with no
                                // block; otherwise the person's own services. For block 7,
                                // services with BlocoCondominioId 7 or null are kept.
                                contratoAdd.Servicos = pessoa.ModificadorValorServico == false ? contrato.Servicos.Where(x => x.BlocoCondominioId == pessoa.Bloco.Id || x.BlocoCondominioId == null).ToList() : pessoa.ServicosPessoa.ToList();

                                contratoAdd.Pessoa = pessoa.Pessoa;
                                contratoAdd.DiaVencimentoFinanceiro = contrato.DiaVencimentoFinanceiro;
                                contratoAdd.Parametro = new PersonalizacaoParametrosMovimentacaoDto
                                {
                                    BlocoPessoa = pessoa.BlocoPessoa,
                                    Orientacao = (pessoa.Orientacao != 0 ? (TipoOrientacao)pessoa.Orientacao : TipoOrientacao.Retrato),
                                    ObservacaoPersonalizadaNaMovimentacao = pessoa.ObservacaoPersonalizada,
                                };

                                // string.Empty is passed as the second argument of the creation
                                // call.
                                var (success, resultado) = await _service.Canal(x => x.CriarFaturasFiscaisComMovimentacaoSaidaPorContratosAsync(contratoAdd, string.Empty));

                                if (success)
                                {
                                    referenciasGeradas.Add(resultado.ToString());
                                    movimentacoesReferencias.Enqueue(resultado.ToString());

                                    // After a successful creation, each item in the person's
                                    // Descarregar is queued through the service, one awaited call
                                    // at a time.
                                    foreach (var item in pessoa.Descarregar)
                                        await _service.Canal(c => c.ParametrosAlteradosEnqueueDescarregarAsync(item));
                                }
                            }
                        }

                        else
                        {
                            // Contracts without per-person ordering are created as they are, and
                            // their references go into both collections.
                            var (success, resultado) = await _service.Canal((x) => x.CriarFaturasFiscaisComMovimentacaoSaidaPorContratosAsync(contrato, string.Empty));

                            if (success)
                            {
                                referenciasGeradas.Add(resultado.ToString());
                                movimentacoesReferencias.Enqueue(resultado.ToString());
                            }
                        }
                    }
                });

                // Transmission starts only after the background loop ends, and it gets every
                // successful reference.
                await TransmitirNotasFiscaisServicoGeradas(referenciasGeradas);

                if (DadosSistema.ConfiguracaoDto.Geral.PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto.Valor && !DadosSistema.TurnoAberto)
                {
                    return;
                }

                // The references joined by "|" form the Identificador filter of the
                // outgoing-movements list.
                var comando = new SelecaoCommandParameter<MovimentacaoDto>("MovimentacaoSaidaListaView", movimentacao => { }, true);
                comando.AdicionarParametro("Identificador", string.Join("|", movimentacoesReferencias));
                NavegarCommand.Execute(comando);
            }
            catch (Exception ex)
            {
                // There is no finally here. When called from FaturarTodosContratos, that method's
                // finally hides the loader shown above.
                Console.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        /// Runs the same expansion and creation loop as FaturarTodosContratosNotaServico. The
        /// generated references are then finished by ConcluirNotasManuaisGeradas instead of being
        /// transmitted, and this method hides the loader itself in finally.
        /// </summary>
        public async Task FaturarTodosContratosNotaManual(IEnumerable<ContratoValidoDto> contratosValidos)
        {
            try
            {
                // Same pair of collections: the queue for the navigation filter, the list for
                // finishing the manual notes.
                var movimentacoesReferencias = new Queue<string>(30);
                var referenciasGeradas = new List<string>();

                await Task.Run(async () =>
                {
                    ThreadPrincipal.Executar(() => LoaderProcessoService.MostrarLoader("Gerando faturas..."));

                    foreach (var contrato in contratosValidos)
                    {
                        var movimentacaoPericodicidadeContratoDto = await _service.Canal((x) => x.ObterMovimentacaoPeriodicidadeContratoAsync(contrato.ContratoReferencia));
                        var condominio = DadosSistema.ObterCondominio(contrato.Pessoa, contrato.Conta, movimentacaoPericodicidadeContratoDto);

                        if (condominio != null)
                        {
                            contrato.Pessoa = condominio.Pessoa;
                        }

                        // Fatura apartamentos = 1;
                        if (movimentacaoPericodicidadeContratoDto != null 
                            && movimentacaoPericodicidadeContratoDto.TipoOrdenacao == 1)
                        {
                            var pessoas = Utils.OrdenarPessoa(contrato.Id);

                            foreach (var pessoa in pessoas)
                            {
                                var contratoAdd = (ContratoValidoDto)contrato.Clone();
                                contratoAdd.Id = contrato.Id;
                                contratoAdd.ObservacaoApartamentoFatura = (pessoa.ObservacaoApartamentoFatura.IsNotNull()) ? pessoa.ObservacaoApartamentoFatura : "";
                                contratoAdd.ObservacaoBlocoFatura = (pessoa.ObservacaoBlocoFatura.IsNotNull()) ? pessoa.ObservacaoBlocoFatura : "";
                                // Same block-based choice of services as in the service-invoice
                                // path.
                                contratoAdd.Servicos = pessoa.ModificadorValorServico == false ? contrato.Servicos.Where(x => x.BlocoCondominioId == pessoa.Bloco.Id || x.BlocoCondominioId == null).ToList() : pessoa.ServicosPessoa.ToList();

                                contratoAdd.Pessoa = pessoa.Pessoa;
                                contratoAdd.DiaVencimentoFinanceiro = contrato.DiaVencimentoFinanceiro;
                                contratoAdd.Parametro = new PersonalizacaoParametrosMovimentacaoDto
                                {
                                    BlocoPessoa = pessoa.BlocoPessoa,
                                    Orientacao = (pessoa.Orientacao != 0 ? (TipoOrientacao)pessoa.Orientacao : TipoOrientacao.Retrato),
                                    ObservacaoPersonalizadaNaMovimentacao = pessoa.ObservacaoPersonalizada,
                                };

                                var (success, resultado) = await _service.Canal(x => x.CriarFaturasFiscaisComMovimentacaoSaidaPorContratosAsync(contratoAdd, string.Empty));

                                if (success)
                                {
                                    referenciasGeradas.Add(resultado.ToString());
                                    movimentacoesReferencias.Enqueue(resultado.ToString());

                                    // Each Descarregar item of a person whose creation succeeded
                                    // is queued through the service, one awaited call at a time.
                                    foreach (var item in pessoa.Descarregar)
                                        await _service.Canal(c => c.ParametrosAlteradosEnqueueDescarregarAsync(item));
                                }
                            }
                        }

                        else
                        {
                            var (success, resultado) = await _service.Canal((x) => x.CriarFaturasFiscaisComMovimentacaoSaidaPorContratosAsync(contrato, string.Empty));

                            if (success)
                            {
                                referenciasGeradas.Add(resultado.ToString());
                                movimentacoesReferencias.Enqueue(resultado.ToString());
                            }
                        }
                    }
                });

                // The manual notes are finished once, after all creations, with every successful
                // reference.
                await ConcluirNotasManuaisGeradas(referenciasGeradas);

                // Same open-shift gate: without an open shift the movements exist but the list is
                // not opened.
                if (DadosSistema.ConfiguracaoDto.Geral.PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto.Valor && !DadosSistema.TurnoAberto)
                {
                    return;
                }

                var comando = new SelecaoCommandParameter<MovimentacaoDto>("MovimentacaoSaidaListaView", movimentacao => { }, true);
                comando.AdicionarParametro("Identificador", string.Join("|", movimentacoesReferencias));
                NavegarCommand.Execute(comando);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
            finally
            {
                // The loader is hidden on every exit, including the shift-gate return and rethrown
                // errors.
                LoaderProcessoService.EsconderLoader();
            }
        }
        #endregion
    }
}
