/*
 * Builds and sends e-mails for a selected movement, such as sales, service and purchase orders,
 * quotes, fiscal notes and CF-e coupons, with PDF or XML attachments, an optional boleto and an
 * optional copy to the carrier. A caller creates an instance with Criar, may chain
 * ComEnvioAutomatico, then calls one of the public Enviar* methods. Each of these gathers
 * recipients from the movement's person and fetches the e-mail configuration from the server for
 * _movimentacaoSelecionada. It then writes the attachments to disk and hands them to EnviarEmail.
 * ObterEnvioEmailService decides whether a dialog must confirm or collect the address and records
 * the final recipient in _emailDestinatario, which the callback receives once the sends finish.
 * The four entry points that take a callback hide the loader and show any error instead of
 * rethrowing it.
 */
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Services;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.DFe.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.ConsultaSituacaoLoteNotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Email;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Exceptions.Models;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfePaisagem;
using MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfeRetrato;
using MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfeSimplificado;
using MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfeSimplificadoTipo2;
using MelriRa.Infrastructure.Crosscutting.Report.DanfeNFCe;
using MelriRa.Infrastructure.Crosscutting.Report.ExtratoSat;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail;
using iTextSharp.text.pdf;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Icones;
using Otus.Infraestrutura.Reports;
using Otus.Infraestrutura.Reports.Dav;
using Otus.Infraestrutura.Reports.DavOs;
using Otus.Infraestrutura.Reports.Orcamento;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace Otus.Infraestrutura.Services
{
    /// <summary>
    /// An instance holds per-flow state: the selected movement, the automatic flag and the last
    /// address typed in the dialog. Later sends on the same instance reuse what earlier ones
    /// stored, so one instance should serve one sending flow.
    /// </summary>
    public class EnvioEmailMovimentacaoService
    {
        /// <summary>
        /// Remote channel used to ask the movement modules for the e-mail configuration and for
        /// DANFE data. It is also handed to the purchase order report.
        /// </summary>
        private readonly IWService _service;
        /// <summary>
        /// Movement whose Id, type, access key, date and person drive every send. It is not
        /// readonly because SetarMovimentacao replaces it between sends.
        /// </summary>
        private MovimentacaoBaseDto _movimentacaoSelecionada;
        private readonly IBoletoProxyService _boletoProxyService;
        private readonly IConfiguracaoClientService _configuracaoClientService;
        /// <summary>
        /// Resolves the folders where generated PDFs and XMLs are written, keyed by document type
        /// and year-month. It is built once, from the logged company's CPF/CNPJ, when the instance
        /// is constructed.
        /// </summary>
        private readonly GeradorArquivos _geradorArquivos;
        /// <summary>
        /// Recipient string of the message most recently assembled by ObterEnvioEmailService. Each
        /// Executar* method passes it to the callback after all of its sends, so it holds the
        /// address of whichever message was built last.
        /// </summary>
        public string _emailDestinatario;
        /// <summary>
        /// Address the user typed in the dialog when a send found no recipient. Later sends on this
        /// instance that again find none use it to prefill the dialog.
        /// </summary>
        private string _emailDigitado;
        /// <summary>
        /// Set only by ComEnvioAutomatico. Only EnviarEmailNotaManual and
        /// EnviarEmailDocumentoFiscal read it.
        /// </summary>
        private bool _forcarEnvioAutomatico;

        /// <summary>
        /// Private, so instances come only from Criar. DadosSistema.EmpresaLogada must already be
        /// set before construction, because its CpfCnpj is read here to build the file generator.
        /// </summary>
        private EnvioEmailMovimentacaoService(IWService service, MovimentacaoBaseDto movimentacaoSelecionada,
                                              IBoletoProxyService boletoProxyService,
                                              IConfiguracaoClientService configuracaoClientService)
        {
            _service = service;
            _movimentacaoSelecionada = movimentacaoSelecionada;
            _boletoProxyService = boletoProxyService;
            _configuracaoClientService = configuracaoClientService;
            this._geradorArquivos = new GeradorArquivos(DadosSistema.EmpresaLogada.CpfCnpj);
        }

        /// <summary>
        /// Factory entry point. It returns a new instance with automatic sending off; chain
        /// ComEnvioAutomatico when the dialog should be skipped.
        /// </summary>
        public static EnvioEmailMovimentacaoService Criar(IWService service,
                                                          MovimentacaoBaseDto movimentacaoSelecionada,
                                                          IBoletoProxyService boletoProxyService,
                                                          IConfiguracaoClientService configuracaoClientService)
        {
            return new EnvioEmailMovimentacaoService(service, movimentacaoSelecionada, boletoProxyService,
                                                     configuracaoClientService);
        }

        /// <summary>
        /// Fluent switch that returns the same instance. With it on, the fiscal and manual-note
        /// sends end quietly when the person has no address. Otherwise they force
        /// EnviarEmailAutomaticamente on the fetched configuration, so the dialog is skipped for a
        /// non-empty recipient.
        /// </summary>
        public EnvioEmailMovimentacaoService ComEnvioAutomatico()
        {
            _forcarEnvioAutomatico = true;
            return this;
        }

        /// <summary>
        /// Sends the auxiliary document of an outgoing movement. The tipo argument only selects
        /// which person address list to gather; the PDF layout later follows the Tipo of the
        /// fetched MovimentacaoDto. The automatic flag is not consulted here.
        /// </summary>
        public async Task EnviarEmailDocumentoAuxiliarSaida(TipoMovimentacao tipo, Action<string> callback)
        {
            try
            {
                // Starts empty, so a tipo without a case below reaches ObterEnvioEmailService with
                // an empty recipient and goes through the dialog path.
                var emailDestinatario = string.Empty;

                switch (tipo)
                {
                    //Documentos Auxiliares
                    case TipoMovimentacao.PedidoVenda:
                        emailDestinatario = RetornarEmailDestinatariosPedidoVenda(_movimentacaoSelecionada);
                        break;
                    case TipoMovimentacao.ConvenioOrdemServico:
                        emailDestinatario = RetornarEmailDestinatariosOrdemServico(_movimentacaoSelecionada);
                        break;
                    case TipoMovimentacao.Orcamento:
                        emailDestinatario = RetornarEmailDestinatariosOrcamento(_movimentacaoSelecionada);
                        break;
                    default:
                        break;
                }

                // The returned configuration carries the full MovimentacaoDto, the e-mail server
                // settings and the template that the rest of the flow uses.
                var configuracaoMovimentacaoSelecionada = await ObterConfiguracaoMovimentacaoSelecionada();

                await ExecutarEnvioEmailDocumentoAuxiliarSaida(configuracaoMovimentacaoSelecionada,
                    emailDestinatario, callback);
            }
            catch (Exception ex)
            {
                // Every failure ends here, including the exception thrown when the user cancels
                // the dialog. The loader is hidden because a throw can occur between a
                // MostrarLoader and its EsconderLoader, and the message is then shown to the user.
                LoaderProcessoService.EsconderLoader();
                ex.ShowLastException();
            }
        }

        /// <summary>
        /// Builds a semicolon-terminated list with the principal address first, then every
        /// non-empty sales-order address. Example: principal a@x and EmailsPedidoVenda [b@x, empty]
        /// give "a@x;b@x;". With no addresses at all the result stays null, because Aggregate
        /// returns the null seed unchanged.
        /// </summary>
        private string RetornarEmailDestinatariosPedidoVenda(MovimentacaoBaseDto dto)
        {
            //Destinatario
            string emailDestinatario = null;

            if (string.IsNullOrEmpty(dto.Pessoa.EmailPrincipal.Endereco) == false)
            {
                // The += on a null string in C# yields just the appended text, so this gives
                // "a@x;" and not a leading separator.
                emailDestinatario += $"{dto.Pessoa.EmailPrincipal.Endereco};";
            }
            
            // The principal part (or null) is the seed, and each non-empty list address is
            // appended with a trailing semicolon. An address equal to the principal appears twice.
            emailDestinatario = dto.Pessoa.EmailsPedidoVenda.Where(x => string.IsNullOrEmpty(x.Endereco) == false).
                           Aggregate(emailDestinatario, (current, enderecoEletronicoDto) => current +
                            $"{ enderecoEletronicoDto.Endereco};");
            return emailDestinatario;
        }
        /// <summary>
        /// Same construction as the sales-order version, reading EmailsOrdemServico; null when
        /// neither the principal nor the list holds an address.
        /// </summary>
        private string RetornarEmailDestinatariosOrdemServico(MovimentacaoBaseDto dto)
        {
            //Destinatario
            string emailDestinatario = null;

            if (string.IsNullOrEmpty(dto.Pessoa.EmailPrincipal.Endereco) == false)
            {
                emailDestinatario += $"{dto.Pessoa.EmailPrincipal.Endereco};";
            }

            emailDestinatario = dto.Pessoa.EmailsOrdemServico.
                                    Where(x => string.IsNullOrEmpty(x.Endereco) == false).
                                    Aggregate(emailDestinatario, (current, enderecoEletronicoDto) => current +
                                   $"{ enderecoEletronicoDto.Endereco};");
            return emailDestinatario;
        }
        /// <summary>
        /// Same construction again for quotes, reading EmailsOrcamento after the principal address.
        /// </summary>
        private string RetornarEmailDestinatariosOrcamento(MovimentacaoBaseDto dto)
        {
            //Destinatario
            string emailDestinatario = null;

            if (string.IsNullOrEmpty(dto.Pessoa.EmailPrincipal.Endereco) == false)
            {
                emailDestinatario += $"{dto.Pessoa.EmailPrincipal.Endereco};";
            }

            emailDestinatario = dto.Pessoa.EmailsOrcamento.
                                    Where(x => string.IsNullOrEmpty(x.Endereco) == false)
                                     .Aggregate(emailDestinatario, (current, enderecoEletronicoDto) => current +
                                   $"{ enderecoEletronicoDto.Endereco};");
            return emailDestinatario;

        }

        /// <summary>
        /// Sends the auxiliary document using the person's purchase-order addresses. The PDF goes
        /// straight to ExecutarEnvioEmailDocumentoAuxiliar, without the PAF-ECF date check that
        /// outgoing documents pass through.
        /// </summary>
        public async Task EnviarEmailDocumentoAuxiliar(Action<string> callback)
        {
            try
            {
                //Destinatario
                string email = RetornarEmailDestinatariosPedidoCompra(_movimentacaoSelecionada);

                var configuracaoMovimentacaoSelecionada = await ObterConfiguracaoMovimentacaoSelecionada();

                await ExecutarEnvioEmailDocumentoAuxiliar(configuracaoMovimentacaoSelecionada, email, callback);
            }
            catch (Exception ex)
            {
                LoaderProcessoService.EsconderLoader();
                ex.ShowLastException();
            }
        }

        /// <summary>
        /// Principal address followed by the non-empty EmailsPedidoCompra entries,
        /// semicolon-terminated; null when there are none.
        /// </summary>
        private string RetornarEmailDestinatariosPedidoCompra(MovimentacaoBaseDto dto)
        {
            //Destinatario
            string email = null;

            if (string.IsNullOrEmpty(dto.Pessoa.EmailPrincipal.Endereco) == false)
            {
                email += $"{dto.Pessoa.EmailPrincipal.Endereco};";
            }
            
            email = dto.Pessoa.EmailsPedidoCompra.Where(x => string.IsNullOrEmpty(x.Endereco) == false).
                           Aggregate(email, (current, enderecoEletronicoDto) => current +
                                   $"{ enderecoEletronicoDto.Endereco};");
            return email;
        }

        /// <summary>
        /// Sends a manual note. The message has no XML or printed attachment, only a boleto where
        /// one applies, and recipients come from the person's NF-e address list.
        /// </summary>
        public async Task EnviarEmailNotaManual(Action<string> callback)
        {
            try
            {
                //Destinatario
                string email = RetornarEmailDestinatarios(_movimentacaoSelecionada);

                // In automatic mode a movement without any address is skipped quietly, so an
                // automatic send does not stop to ask the user for one.
                if (_forcarEnvioAutomatico && email.IsEmpty())
                {
                    return;
                }
                
                var configuracaoMovimentacaoSelecionada = await ObterConfiguracaoMovimentacaoSelecionada();

                // The server setting is overridden in memory for this send only.
                // ObterEnvioEmailService then skips the dialog, because the recipient is known to
                // be non-empty at this point.
                if (_forcarEnvioAutomatico)
                {
                    configuracaoMovimentacaoSelecionada.ConfiguracaoEmailDto.EnviarEmailAutomaticamente = true;
                }

                await ExecutarEnvioEmailNotaManual(configuracaoMovimentacaoSelecionada, email, callback);
            }
            catch (Exception ex)
            {
                LoaderProcessoService.EsconderLoader();
                ex.ShowLastException();
            }
        }


        /// <summary>
        /// Sends the fiscal document: its XML and printed form (DANFE, CF-e extract or NFS-e file),
        /// a boleto where configured, and a carrier copy when a carrier template exists.
        /// </summary>
        public async Task EnviarEmailDocumentoFiscal(Action<string> callback)
        {
            try
            {
                //Destinatario
                string email = RetornarEmailDestinatarios(_movimentacaoSelecionada);


                // As in the manual-note flow, automatic mode with no address ends the send without
                // a dialog and before any server call.
                if (_forcarEnvioAutomatico && email.IsEmpty())
                {
                    return;
                }
                
                var configuracaoMovimentacaoSelecionada = await ObterConfiguracaoMovimentacaoSelecionada();

                if (_forcarEnvioAutomatico)
                {
                    configuracaoMovimentacaoSelecionada.ConfiguracaoEmailDto.EnviarEmailAutomaticamente = true;
                }

                await ExecutarEnvioEmailDocumentoFiscal(configuracaoMovimentacaoSelecionada, email, callback);
            }
            catch (Exception ex)
            {
                LoaderProcessoService.EsconderLoader();
                ex.ShowLastException();
            }
        }

        /// <summary>
        /// Under PAF-ECF, an auxiliary document already printed by the ECF may be e-mailed only on
        /// its emission day. Example: with ImpressoEcf true, a document emitted yesterday raises
        /// the exception whose text the caller shows, while one emitted today passes on.
        /// </summary>
        private async Task ExecutarEnvioEmailDocumentoAuxiliarSaida(
            ConfiguracaoEmailMovimentacaoDto resultado, string email, Action<string> callback)
        {
            var dto = resultado.MovimentacaoDto;

            if (DadosSistema.IsPafEcf)
            {
                if (dto.ImpressoEcf)
                {
                    if (dto.DataHoraEmissao.Date != DateTime.Today.Date)
                    {
                        throw new Exception(
                            $"É vedado o envio de e-mail de {dto.Tipo.RetornarDescricao()} impresso por ECF.");
                    }
                }
            }

            await ExecutarEnvioEmailDocumentoAuxiliar(resultado, email, callback);
        }

        private async Task<ConfiguracaoEmailMovimentacaoDto>
            ObterConfiguracaoMovimentacaoSelecionada()
        {
            // The loader wraps the server round trip. If the call throws, the caller's catch hides
            // the loader.
            LoaderProcessoService.MostrarLoader("Obtendo configuração do e-mail...");

            // Reads _movimentacaoSelecionada.Id at call time, so a SetarMovimentacao made earlier
            // changes which configuration is fetched.
            var resultado = await _service.Canal<IMovimentacaoSaidaModuleService,
                Task<ConfiguracaoEmailMovimentacaoDto>>(x =>
                    x.ObterConfiguracaoEmailAsync(_movimentacaoSelecionada.Id));

            LoaderProcessoService.EsconderLoader();

            return resultado;
        }

        /// <summary>
        /// Generates the PDF, sends it as the only attachment, then reports the final recipient
        /// recorded by ObterEnvioEmailService.
        /// </summary>
        private async Task ExecutarEnvioEmailDocumentoAuxiliar(ConfiguracaoEmailMovimentacaoDto resultado,
                                                               string email, Action<string> callback)
        {
            //Anexo
            var anexoDocumentoAuxiliar = GerarArquivoPdfDocumentoAuxiliar(resultado.MovimentacaoDto);

            // The template comes from the configuration's own ModeloEmail, and the recipient may
            // still be replaced in the dialog.
            await EnviarEmail(resultado.ConfiguracaoEmailDto, resultado.ConfiguracaoEmailDto.ModeloEmail, email, anexoDocumentoAuxiliar);
            
            callback(_emailDestinatario);
        }

        /// <summary>
        /// Picks a report by movement type, with a PAF-ECF variant for sales orders, service orders
        /// and quotes. It exports the report to a PDF in the current month's folder for the
        /// document type. Types without a case raise an exception naming the type's description.
        /// </summary>
        private AnexoEmail GerarArquivoPdfDocumentoAuxiliar(MovimentacaoDto movimentacaoDto)
        {
            LoaderProcessoService.MostrarLoader("Gerando arquivo PDF...");

            IRelatorio relatorio;
            TipoDocumento tipoDocumento;

            string descricao = movimentacaoDto.Tipo.RetornarDescricaoPeloValor<DescricaoPafEcfAttribute>();

            // The name is the description, the number padded to 8 digits, then a new GUID, so
            // repeated sends do not overwrite each other. Example: number 123 gives "<descricao>
            // 00000123_<guid>.pdf".
            string arquivo = string.Format("{0} {1,8:D8}_{2}.pdf", descricao, movimentacaoDto.Numero,
                Guid.NewGuid());

            switch (movimentacaoDto.Tipo)
            {
                case TipoMovimentacao.PedidoVenda:
                    tipoDocumento = TipoDocumento.PDV;

                    // Outside PAF-ECF the plain sales-order report is used; under PAF-ECF the DAV
                    // report is used.
                    relatorio = !DadosSistema.IsPafEcf
                        ? (IRelatorio)new RelatorioPedidoVenda(movimentacaoDto)
                        : new RelatorioDav(movimentacaoDto);

                    break;

                // Terminal service sales reuse the sales-order document type and reports.
                case TipoMovimentacao.VendaTerminalServico:
                    tipoDocumento = TipoDocumento.PDV;

                    relatorio = !DadosSistema.IsPafEcf
                        ? (IRelatorio)new RelatorioPedidoVenda(movimentacaoDto)
                        : new RelatorioDav(movimentacaoDto);

                    break;

                case TipoMovimentacao.ConvenioOrdemServico:
                    tipoDocumento = TipoDocumento.ODS;

                    relatorio = !DadosSistema.IsPafEcf
                        ? (IRelatorio)new RelatorioOrdemServico(movimentacaoDto)
                        : new RelatorioDavOs(movimentacaoDto);
                    break;
                    
                // Purchase orders have no PAF-ECF variant, and their report also receives the
                // service channel.
                case TipoMovimentacao.PedidoCompra:
                    tipoDocumento = TipoDocumento.PDC;

                    relatorio = new RelatorioPedidoCompra(movimentacaoDto, _service);
                    break;
                case TipoMovimentacao.Orcamento:
                    tipoDocumento = TipoDocumento.ORC;

                    relatorio = !DadosSistema.IsPafEcf
                        ? (IRelatorio)new RelatorioOrcamento(movimentacaoDto)
                        : new RelatorioDavOrcamento(movimentacaoDto);
                    break;
                default:
                    throw new Exception(string.Format("{0} não possui impresso implementado!", descricao));
            }

            // The folder's year-month comes from the current clock, as a four-digit year followed
            // by a two-digit month, not from the movement's emission date.
            string enderecoArquivo = Path.Combine(_geradorArquivos.ObterPastaImpressosPdfAnoMes(tipoDocumento,
                DateTime.Now.ToString("yyyyMM")), arquivo);
            //Adicionar opção através da configuração para proteger o documento
            if ((DadosSistema.ConfiguracaoDto.Geral.ProtegerPdfExportadoComSenha.Valor) &&
                (movimentacaoDto.Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().Length >= 6))
            {
                // Protection applies only when the global setting is on and the value
                // RemoveCaracteresAlfanumerico returns for the person's CPF/CNPJ has at least 6
                // characters. The open password is CopiarTexto(6) of that value; shorter values
                // export without a password.
                var options = new DevExpress.XtraPrinting.PdfExportOptions
                {
                    PasswordSecurityOptions =
                    {
                        OpenPassword = movimentacaoDto.Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().CopiarTexto(6)
                    }
                };
                relatorio.Processar().ExportToPdf(enderecoArquivo, options);
            }
            else
            {
                relatorio.Processar().ExportToPdf(enderecoArquivo);
            }

            LoaderProcessoService.EsconderLoader();

            // The attachment points at the full path on disk but is shown under the short name
            // built above.
            return new AnexoEmail(enderecoArquivo, arquivo);
        }

        /// <summary>
        /// Public entry for a single message. Callers pass null attachments freely through params,
        /// and ObterEnvioEmailService filters them out. Any dialog runs before the "Enviando"
        /// loader appears.
        /// </summary>
        public async Task EnviarEmail(ConfiguracaoEmailDto configuracaoEmail, EmailModeloDto emailModeloDto,
            string emailDestinatario, params AnexoEmail[] anexos)
        {
            //Monta serviço de envio
            var servicoEmail = ObterEnvioEmailService(anexos, configuracaoEmail, emailModeloDto, emailDestinatario);

            LoaderProcessoService.MostrarLoader("Enviando e-mail...");
            // Registers the configured service on EmailServiceFactory, then takes the instance to
            // send from that same factory.
            EmailServiceFactory.SetCurrent(servicoEmail);

            var serviceEmail = EmailServiceFactory.Create();
            await serviceEmail.Enviar();

            // The loader is hidden and the instance disposed only after Enviar completes. A throw
            // before that reaches the caller's catch, which hides the loader.
            LoaderProcessoService.EsconderLoader();
            serviceEmail.Dispose();
        }

        /// <summary>
        /// Validates the template and builds the Email model, asking the user for the address when
        /// needed. It then configures the SMTP server, sender, reply-to, an optional blind copy to
        /// the sender account, the recipients, the body and the non-null attachments.
        /// </summary>
        private EnvioEmailServiceFactory ObterEnvioEmailService(IEnumerable<AnexoEmail> anexos,
            ConfiguracaoEmailDto configuracaoEmail, EmailModeloDto emailModeloDto, string emailDestinatario)
        {
            // A null-object template means no model is configured, so sending stops with a message
            // asking the user to check the settings.
            if (emailModeloDto.IsType<EmailModeloDtoNull>())
            {
                throw new Exception("Verifique as configurações de modelo de e-mail!");
            }

            var emailDto = new Email()
                .ComAssunto(emailModeloDto.Assunto)
                .ComCorpo(emailModeloDto.Corpo)
                .ComEmailResposta(emailModeloDto.EmailParaResposta)
                .ComEmailDestinatario(emailDestinatario)
                .ComAnexos(new Lista<AnexoEmail>(anexos));

            // The dialog opens when automatic sending is off or no recipient was found. It lets
            // the user review the message and edit the address.
            if ((configuracaoEmail.EnviarEmailAutomaticamente == false) || emailDestinatario.IsEmpty())
            {
                // Prefills the address typed in an earlier dialog on this instance, but only when
                // this send found no recipient of its own.
                if (string.IsNullOrEmpty(_emailDigitado) == false && emailDestinatario.IsNullOrEmpty())
                {
                    emailDto.EmailDestinatario = _emailDigitado;
                }

                // Any result other than OK cancels the send by throwing; the public entry points
                // catch this and show the message.
                if (DialogoFactory.MostrarDialogoEmail(ref emailDestinatario, emailDto, new EnviarEmail()) !=
                    MessageBoxResult.OK)
                {
                    throw new Exception("O e-mail não será enviado.");
                }

                // The dialog can leave the address blank, so it is checked again after the user
                // confirms.
                if (emailDto.EmailDestinatario.IsNullOrEmpty())
                {
                    throw new Exception("O e-mail não será enviado. Destinatário não informado.");
                }

                // emailDestinatario is passed by ref, so this tests its value as the dialog
                // returned it. When it is still empty, the address held in emailDto is kept for
                // later sends on this instance.
                if (string.IsNullOrEmpty(emailDestinatario))
                {
                    _emailDigitado = emailDto.EmailDestinatario;
                }
            }

            //Serviço
            var servicoEmail =
                new EnvioEmailServiceFactory()
                    .SetarServidorSmtp(configuracaoEmail.ServidorSmtp)
                    .SetarAssunto(emailDto.Assunto)
                    .SetarEmailCopiaOculta(configuracaoEmail.EnviarCopiaRemetente ?
                                           configuracaoEmail.UsuarioEmail : string.Empty, DadosSistema
                                                .EmpresaLogada.Nome)
                    .SetarEmailRemetenteParaResposta(emailDto.EmailResposta, DadosSistema.EmpresaLogada.Nome)
                    .SetarEmailRemetente(configuracaoEmail.UsuarioEmail, DadosSistema.EmpresaLogada.Nome)
                    .AdicionarDestinatarios(emailDto.EmailDestinatario, emailDto.EmailDestinatario)
                    .SetarMensagem(emailDto.Corpo)
                    .SetarPorta(configuracaoEmail.PortaEmail)
                    .SetarSenha(configuracaoEmail.SenhaEmail)
                    .SetarUsaSsl(configuracaoEmail.UsaSsl)
                    .SetarIgnorarCertificadoInvalido(configuracaoEmail.IgnorarCertificadoInvalido);

            //Adiciona Anexos
            foreach (var existenteAnexoEmail in emailDto.Anexos.Itens.Where(x => x.IsNotNull()))
            {
                // Null entries, such as the nulls passed for a missing XML or printed file, were
                // removed by the Where above, so only real files are attached.
                servicoEmail.AdicionarAnexo(existenteAnexoEmail.CaminhoArquivo, existenteAnexoEmail.NomeArquivo);
            }

            // Recorded at the end, so the callback sees the address actually used, including one
            // typed in the dialog.
            _emailDestinatario = emailDto.EmailDestinatario;
            return servicoEmail;
        }

        /// <summary>
        /// Recipients for fiscal documents and manual notes: the principal address followed by the
        /// person's non-empty NF-e addresses, semicolon-terminated; null when neither holds one.
        /// </summary>
        private string RetornarEmailDestinatarios(MovimentacaoBaseDto dto)
        {
            //Destinatario
            string emailDestinatario = null;

            if (string.IsNullOrEmpty(dto.Pessoa.EmailPrincipal.Endereco) == false)
            {
                emailDestinatario += $"{dto.Pessoa.EmailPrincipal.Endereco};";
            }

            emailDestinatario = dto.Pessoa.EmailsNfe.Where(x => string.IsNullOrEmpty(x.Endereco) == false).
                        Aggregate(emailDestinatario, (current, enderecoEletronicoDto) => current +
                                     $"{ enderecoEletronicoDto.Endereco};");
            return emailDestinatario;
        }

        /// <summary>
        /// Manual notes carry no XML or printed file, hence the null, null arguments. The boleto
        /// joins the main message only when the paying person has no separate billing address.
        /// Otherwise it is tried in its own message first.
        /// </summary>
        private async Task ExecutarEnvioEmailNotaManual(ConfiguracaoEmailMovimentacaoDto resultado, string email, Action<string> callback)
        {
            // Only the first receipt flagged as a boleto is considered.
            var boleto = resultado.MovimentacaoDto.PagamentosRecebimentos.OfType<RecebimentoDto>().FirstOrDefault(x => x.IsBoleto);

            // An empty billing address on the boleto's person means there is no separate recipient
            // for it, so it travels with the note e-mail.
            if (boleto != null && boleto.Pessoa.EmailCobranca.Endereco.IsNullOrEmpty())
            {
                var anexoBoleto =
                    RetornarAnexoEmailBoleto(resultado, email);

                // RetornarAnexoEmailBoleto returns null when boleto sending is off, the movement
                // has situation 4, the template or PDF is missing, or an error occurs. In that
                // case the main e-mail still goes out without the boleto.
                if (anexoBoleto.IsNotNull())
                {
                    await EnviarEmail(resultado.ConfiguracaoEmailDto, resultado.ConfiguracaoEmailDto.ModeloEmail, email,
                        null, null, anexoBoleto.AnexoEmail);
                }
                else
                {
                    await EnviarEmail(resultado.ConfiguracaoEmailDto, resultado.ConfiguracaoEmailDto.ModeloEmail, email,
                      null, null);
                }
            }
            else
            {
                try
                {
                    // The boleto message goes to its own address; any exception from it is
                    // discarded so the main e-mail is still sent. With no boleto at all,
                    // EnviarEmailBoleto returns without sending.
                    await EnviarEmailBoleto(resultado, email);
                }
                catch (Exception)
                {
                }

                await EnviarEmail(resultado.ConfiguracaoEmailDto, resultado.ConfiguracaoEmailDto.ModeloEmail, email,
                    null, null);
            }

            // Called once after all sends; _emailDestinatario then holds the recipient of the last
            // message built.
            callback(_emailDestinatario);
        }

        private async Task ExecutarEnvioEmailDocumentoFiscal(ConfiguracaoEmailMovimentacaoDto resultado, string email,
                                                             Action<string> callback)
        {

            // The XML and the printed file are written to disk before any dialog opens, so they
            // exist even if the user cancels.
            LoaderProcessoService.MostrarLoader("Anexando arquivos...");


            //Anexos
            AnexoEmail anexoXml = GerarAnexoArquivoXml(
                _movimentacaoSelecionada.ChaveAcesso, resultado.Xml, resultado.NomeArquivoXml);

            // Either attachment can come back null (no XML text, or no file name), and EnviarEmail
            // skips null entries.
            AnexoEmail anexoImpresso = GerarArquivoPdfDocumentoFiscal(
                _movimentacaoSelecionada, resultado, resultado.Xml, resultado.Bytes);

            LoaderProcessoService.EsconderLoader();

            //Se a movimentação possuir um boleto, anexa ele!
            var existeBoleto = resultado.MovimentacaoDto.PagamentosRecebimentos.OfType<RecebimentoDto>().FirstOrDefault(x => x.IsBoleto);

            // Joint sending of the boleto with the fiscal e-mail is governed by one setting for
            // NFS-e and another for NF-e/NFC-e.
            var enviarBoletoNoMesmoEmail = _movimentacaoSelecionada.Tipo == TipoMovimentacao.NotaServicoEletronica
                ? DadosSistema.ConfiguracaoDto.Saida.EnviarBoletoNFSeNoMesmoEmail.Valor
                : DadosSistema.ConfiguracaoDto.Saida.EnviarBoletoNFeNFCeNoMesmoEmail.Valor;

            // Joint sending needs a boleto, no billing address on its person and the joint setting
            // on. In every other case the boleto, if it qualifies, is mailed on its own first.
            if (existeBoleto != null && existeBoleto.Pessoa.EmailCobranca.Endereco.IsNullOrEmpty() && enviarBoletoNoMesmoEmail)
            {
                var anexoBoleto =
                RetornarAnexoEmailBoleto(resultado, email);

                if (anexoBoleto.IsNotNull())
                {
                    await EnviarEmail(resultado.ConfiguracaoEmailDto, resultado.ConfiguracaoEmailDto.ModeloEmail, email,
                        anexoXml, anexoImpresso, anexoBoleto.AnexoEmail);
                }
                else
                {
                    await EnviarEmail(resultado.ConfiguracaoEmailDto, resultado.ConfiguracaoEmailDto.ModeloEmail, email,
                        anexoXml, anexoImpresso);
                }
            }
            else
            {
                try
                {
                    await EnviarEmailBoleto(resultado, email);
                }
                catch (Exception)
                {
                }

                await EnviarEmail(resultado.ConfiguracaoEmailDto, resultado.ConfiguracaoEmailDto.ModeloEmail, email,
                    anexoXml, anexoImpresso);
            }

            //Se configurado Modelo de Email para Transportadora
            if (resultado.ModeloEmailTransportadora != null &&
                resultado.ModeloEmailTransportadora.IsExactlyObject<EmailModeloDto>())
            {
                // Runs only when a carrier template is present and is exactly of type
                // EmailModeloDto, not a derived type. It reuses the same XML and printed files.
                await EnviarEmailTransportadora(resultado, anexoXml, anexoImpresso);
            }

            // The carrier send runs before this, so when it happens the callback receives the
            // carrier's recipient.
            callback(_emailDestinatario);
        }

        /// <summary>
        /// Writes the XML text to disk and wraps it as an attachment. It returns null when there is
        /// no XML, which drops that attachment.
        /// </summary>
        private AnexoEmail GerarAnexoArquivoXml(string chaveAcesso, string xml, string nomeArquivoXml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                return null;
            }

            string enderecoXml;
            // For NFS-e the folder year-month comes from the emission date, with the month
            // left-padded, so month 3 becomes "03" after the four-digit year. Other types derive
            // both the document type and the year-month from the access key.
            if (_movimentacaoSelecionada.Tipo == TipoMovimentacao.NotaServicoEletronica)
            {
                enderecoXml = this._geradorArquivos.ObterPastaImpressosXmlAnoMes(TipoDocumento.NFSe,
                    $@"{_movimentacaoSelecionada.DataHoraEmissao.Year}{_movimentacaoSelecionada.DataHoraEmissao.Month.ToStringLeftZero(2)}");
            }
            else
            {
                enderecoXml = this._geradorArquivos.ObterPastaImpressosXmlAnoMes(
                    this._geradorArquivos.ObterTipoDocumentoPorChaveAcesso(chaveAcesso),
                    this._geradorArquivos.ObterAnoMesPorChaveAcesso(chaveAcesso));;
            }

            var caminhoXml = Path.Combine(enderecoXml, nomeArquivoXml);
            // The file is written under its final name, and that same name is shown to the
            // recipient.
            HelperXml.CriarArquivoXml(xml, caminhoXml);

            return new AnexoEmail(caminhoXml, nomeArquivoXml);
        }

        /// <summary>
        /// Builds the printed form of a fiscal document on disk and returns it as an attachment.
        /// The folder depends on the type and year-month (emission date for NFS-e, access key
        /// otherwise). The layout depends on the type, the situation, the note's tpImp and the
        /// printer settings.
        /// </summary>
        private AnexoEmail GerarArquivoPdfDocumentoFiscal(MovimentacaoBaseDto dto, ConfiguracaoEmailMovimentacaoDto configuracao, string xml, byte[] bytes = null)
        {
            //Local de salvar
            var tipoDocumento = dto.Tipo == TipoMovimentacao.NotaServicoEletronica ? TipoDocumento.NFSe : this._geradorArquivos.ObterTipoDocumentoPorChaveAcesso(dto.ChaveAcesso);
            var anoMes = dto.Tipo == TipoMovimentacao.NotaServicoEletronica 
                    ? dto.DataHoraEmissao.ToString("yyyyMM") 
                    : this._geradorArquivos.ObterAnoMesPorChaveAcesso(dto.ChaveAcesso);

            string enderecoRelatorio = this._geradorArquivos.ObterPastaImpressosPdfAnoMes(tipoDocumento, anoMes);

            IRelatorio relatorio;
            string arquivo;

            switch (dto.Tipo)
            {
                case TipoMovimentacao.NotaManualNfe:
                case TipoMovimentacao.NotaFiscalEletronica:
                case TipoMovimentacao.NotaFiscalConsumidorEletronica:
                    {
                        // A single parameter, Via with value 1, is handed to the DANFE reports
                        // built below.
                        var parametro = new Parametros
                        {
                            ListaDeParametros = new List<IParametro>()
                        {
                     new Parametro {Tipo = typeof (int), Titulo = "Via", Valor = 1}
                        }
                        };

                        // Situation code 4 selects the cancelled layouts, whose file names end in
                        // CANCELADA; every other code uses the authorized document.
                        if (dto.Situacao.Codigo.Equals(4))
                        {
                            switch (dto.Tipo)
                            {
                                case TipoMovimentacao.NotaManualNfe:
                                case TipoMovimentacao.NotaFiscalEletronica:
                                    // For cancelled NF-e and manual notes, the xml argument is
                                    // parsed as the cancellation event. The authorized NFeProc is
                                    // fetched again from the server, since the receipt combines
                                    // both.
                                    var nfeProcCanceladaNotaManualNfe =
                                        xml.StringXmlToObject(typeof(ProcEventoNFe)).To<ProcEventoNFe>();

                                    var nfeProcCanceladaNotaManualNfeAutorizada =
                                        _service.Canal<IMovimentacaoSaidaModuleService, Task<ImpressaoDFeDto>>(
                                            service => service.ObterDanfeParaImpressaoAsync(dto.Id))
                                            .Result.DFe.StringXmlToObject(typeof(NFeProc)).To<NFeProc>();

                                    // Example: nNF 456 gives "DANFe
                                    // 00000456_<guid>-CANCELADA.pdf".
                                    arquivo = string.Format("DANFe {0,8:D8}_{1}-CANCELADA.pdf",
                                        nfeProcCanceladaNotaManualNfeAutorizada.NFe.InfNFe.Ide.nNF,
                                        Guid.NewGuid());

                                    relatorio = (IRelatorio)ObterComprovanteCancelamento(nfeProcCanceladaNotaManualNfeAutorizada, nfeProcCanceladaNotaManualNfe, parametro);
                                    break;
                                case TipoMovimentacao.NotaFiscalConsumidorEletronica:
                                    {
                                        // For cancelled NFC-e, the server fills the authorized
                                        // XML. The first history entry with situation 4 supplies
                                        // the cancellation protocol and the event time shown on
                                        // the report.
                                        var notaCancelada = _service.Canal<INotaFiscalConsumidorEletronicaModuleService, MovimentacaoDto>(x => x.PreencherXmlTextoAutorizadoNfceCanceladaCompactadoGZip(configuracao.MovimentacaoDto));
                                        var historicoUltimoCancelamento = notaCancelada.Historicos.FirstOrDefault(x => x.SituacaoMovimentacao.Codigo == 4);
                                        var nfeAutorizada = ObterNFe(notaCancelada);
                                        arquivo = $"DANFe {nfeAutorizada.NFe.InfNFe.Ide.nNF:D8}_{Guid.NewGuid()} - CANCELADA.pdf";
                                        relatorio = (IRelatorio)ObterDanfeNfceCancelado(nfeAutorizada, historicoUltimoCancelamento.ProtocoloAutorizacao, historicoUltimoCancelamento.DataHoraRegistroEvento);
                                    }
                                    break;
                                default:
                                    arquivo = null;
                                    relatorio = null;
                                    break;
                            }
                        }
                        else //Autorizado
                        {
                            // Authorized documents parse the xml argument directly as NFeProc, and
                            // its nNF names the file.
                            var nfeProcNotaManual = xml.StringXmlToObject(typeof(NFeProc)).To<NFeProc>();

                            arquivo = string.Format(@"DANFe {0,8:D8}_{1}.pdf",
                                nfeProcNotaManual.NFe.InfNFe.Ide.nNF, Guid.NewGuid());

                            if (dto.Tipo == TipoMovimentacao.NotaFiscalConsumidorEletronica)
                            {
                                // NFC-e layout: A4 when ImprimirDanfeNfceEmFolhaA4 is set;
                                // otherwise the 58 mm roll layout when TamanhoBobina is Mm58, else
                                // the 79/80 mm layout.
                                relatorio = DadosSistema.ConfiguracaoDto.Saida.ImprimirDanfeNfceEmFolhaA4.Valor
                                    ? (IRelatorio)new RelatorioDanfeNfceA4(nfeProcNotaManual,
                                        DadosSistema.EmpresaLogada.Imagem, DadosSistema.RollPaper)
                                    { Parametros = parametro }
                                    : DadosSistema.TamanhoBobina == TamanhoBobina.Mm58
                                          ? (IRelatorio)
                                              new RelatorioDanfeNfce56Mm57Mm58Mm(
                                                  nfeProcNotaManual,
                                                  DadosSistema.ImprimirDetalheVendaNfce,
                                                  DadosSistema.MargemEsquerdaImpressoraNaoFiscal,
                                                  DadosSistema.EmpresaLogada.Imagem,
                                                  DadosSistema.ImprimirDadosDoEncerranteItemDanfeNfce,
                                                  DadosSistema.ImprimirItemResumidoDanfeNfce,
                                                  DadosSistema.RollPaper)
                                              { Parametros = parametro }
                                          : new RelatorioDanfeNfce79Mm80Mm(
                                              nfeProcNotaManual,
                                              DadosSistema.ImprimirDetalheVendaNfce,
                                              DadosSistema.ImprimirItemResumidoDanfeNfce,
                                              DadosSistema.ImprimirDanfeResumidoNfce,
                                              DadosSistema.MargemEsquerdaImpressoraNaoFiscal,
                                              DadosSistema.EmpresaLogada.Imagem,
                                              DadosSistema.ImprimirDadosDoEncerranteItemDanfeNfce,
                                              DadosSistema.RollPaper)
                                          { Parametros = parametro };
                            }
                            else
                            {
                                // The NF-e layout follows the note's own tpImp: 1 is portrait, 3
                                // simplified, 6 the second simplified type, and any other value
                                // landscape, as the branch comments name them.
                                if (nfeProcNotaManual.NFe.InfNFe.Ide.tpImp == 1)
                                {
                                    //RETRATO
                                    relatorio = new RelatorioDanfeRetrato()
                                        .ComNfeProc(nfeProcNotaManual)
                                        .ComCpfCnpj(DadosSistema.EmpresaLogada.CpfCnpj)
                                        .ComImagem(DadosSistema.EmpresaLogada.Imagem)
                                        .ComImagemMarcaAgua(DadosSistema.EmpresaLogada.ImagemMarcaAgua)
                                        .ComTransparenciaMarcaAgua(DadosSistema.EmpresaLogada.TransparenciaMarcaAgua)
                                        .ComMargemEsquerdaImpressoraNaoFiscalDanfeNfe(DadosSistema.MargemEsquerdaImpressoraNaoFiscalDanfeNfe)
                                        .ComMargemSuperiorImpressoraNaoFiscalDanfeNfe(DadosSistema.MargemSuperiorImpressoraNaoFiscalDanfeNfe)
                                        .ComExibirAssinaturaDataRecebimentoTodasPaginase(DadosSistema.ConfiguracaoDto.Saida.
                                                                                       ExibirAssinaturaDataRecebimentoTodasPaginas.Valor)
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
                                    // The simplified layout takes its margins from the client
                                    // configuration, not from DadosSistema.
                                    if (nfeProcNotaManual.NFe.InfNFe.Ide.tpImp == 3)
                                    {
                                        //SIMPLIFICADO
                                        relatorio = new RelatorioDanfeSimplificado()
                                            .ComNfeProc(nfeProcNotaManual)
                                            .ComCasasDecimaisQuantidade(
                                                DadosSistema.ConfiguracaoDto.Geral.CasasDecimaisQuantidade.Valor)
                                            .ComMargemEsquerda(_configuracaoClientService.ObterConfiguracao().ImpressoraNaoFiscal.RetornarMargemEsquerda())
                                            .ComMargemSuperior(_configuracaoClientService.ObterConfiguracao().ImpressoraNaoFiscal.RetornarMargemSuperior())
                                            .ComSuprimirTotaisReformaTributariaDanfeNfe(DadosSistema
                                                .SuprimirTotaisReformaTributariaDanfeNfe);
                                    }
                                    else
                                    {
                                        if (nfeProcNotaManual.NFe.InfNFe.Ide.tpImp == 6) //SIMPLIFICADO
                                        {
                                            relatorio = new RelatorioDanfeSimplificadoTipo2(
                                                nfeProcNotaManual, DadosSistema.ImprimirDanfeResumidoNfce,
                                                DadosSistema.MargemEsquerdaImpressoraNaoFiscal,
                                                DadosSistema.EmpresaLogada.Imagem)
                                            { Parametros = parametro };
                                        }
                                        else
                                        {
                                            //PAISAGEM
                                            relatorio = new RelatorioDanfePaisagem()
                                                   .ComNfeProc(nfeProcNotaManual)
                                                   .ComCpfCnpj(DadosSistema.EmpresaLogada.CpfCnpj)
                                                   .ComImagem(DadosSistema.EmpresaLogada.Imagem)
                                                   .ComImagemMarcaAgua(
                                                       DadosSistema.EmpresaLogada.ImagemMarcaAgua)
                                                   .ComTransparenciaMarcaAgua(DadosSistema.EmpresaLogada.
                                                                                       TransparenciaMarcaAgua)
                                                   .ComMargemEsquerdaImpressoraNaoFiscalDanfeNfe(DadosSistema.
                                                                                                     MargemEsquerdaImpressoraNaoFiscalDanfeNfe)
                                                   .ComMargemSuperiorImpressoraNaoFiscalDanfeNfe(DadosSistema
                                                   .MargemSuperiorImpressoraNaoFiscalDanfeNfe)
                                                   .ComImprimirItemResumidoDanfeNfe(DadosSistema
                                                     .ImprimirItemResumidoDanfeNfe)
                                                   .ComCasasDecimaisQuantidade(DadosSistema
                                                    .ConfiguracaoDto.Geral.CasasDecimaisQuantidade.Valor)
                                                   .ComImprimirCodigoBarrasItemDanfeNfe(DadosSistema
                                                    .ConfiguracaoDto.Saida.ImprimirCodigoBarrasItemDanfeNfe.Valor)
                                                   .ComImprimirFcpItemDanfeNfe(DadosSistema
              .ConfiguracaoDto.Saida.ImprimirFcpItemDanfeNfe.Valor)
                                                   .ComImprimirStItemDanfeNfe(DadosSistema
              .ConfiguracaoDto.Saida.ImprimirStItemDanfeNfe.Valor)
                                                   .ComImprimirUnidadeQuantidadeTributariaItemDanfeNfe(DadosSistema
              .ConfiguracaoDto.Saida.ImprimirUnidadeQuantidadeTributariaItemDanfeNfe.Valor)
                                                   .ComImprimirNumeroEItemPedidoCompraItemDanfeNfe(DadosSistema
              .ConfiguracaoDto.Saida.ImprimirNumeroEItemPedidoCompraItemDanfeNfe.Valor)
                                                    .ComSuprimirTotaisReformaTributariaDanfeNfe(DadosSistema
                                                 .SuprimirTotaisReformaTributariaDanfeNfe);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
                // CF-e extracts, cancelled (situation 4) or authorized, use the 58 mm layout when
                // TamanhoBobina is Mm58 and the 79/80 mm layout otherwise. The UF code falls back
                // to 35 when the company's municipality or UF is missing.
                case TipoMovimentacao.CupomFiscalEletronico:
                    if (dto.Situacao.Codigo.Equals(4))
                    {
                        arquivo = $"Extrato Cancelamento CFe {dto.Numero:D8}_{Guid.NewGuid()}.pdf";

                        relatorio = DadosSistema.TamanhoBobina != TamanhoBobina.Mm58
                                        ? (IRelatorio)
                                            ExtratoCfeSatCancelado79Mm80Mm.Criar().ComCFeCanc(
                                                CFeCancProjections.ProjectedAsCFeCancDto(xml))
                                                                          .ComMargemEsquerda(
                                                                              DadosSistema.
                                                                                  MargemEsquerdaImpressoraNaoFiscal)
                                                                          .ComEmpresaLogadaImagemComprimida(
                                                                              DadosSistema.EmpresaLogada.Imagem)
                                                                          .ComCodigoIbgeUf(
                                                                              DadosSistema.EmpresaLogada.Municipio
                                                                                  ?.Uf?.CodigoIbge ??
                                                                              35).Build()
                                        : ExtratoCfeSatCancelado56Mm57Mm58Mm.Criar().ComCFeCanc(
                                            CFeCancProjections.ProjectedAsCFeCancDto(xml))
                                                                            .ComMargemEsquerda(
                                                                                DadosSistema.
                                                                                    MargemEsquerdaImpressoraNaoFiscal)
                                                                            .ComEmpresaLogadaImagemComprimida(
                                                                                DadosSistema.EmpresaLogada.Imagem)
                                                                            .ComCodigoIbgeUf(
                                                                                DadosSistema.EmpresaLogada.Municipio
                                                                                    ?.Uf?.CodigoIbge ??
                                                                                35).Build();
                    }
                    else
                    {
                        // Authorized extracts also pass true to ComEmpresaSimplesNacional whenever
                        // the company's regime is not RegimeNormal.
                        arquivo = $"Extrato CFe {dto.Numero:D8}_{Guid.NewGuid()}.pdf";

                        relatorio = DadosSistema.TamanhoBobina != TamanhoBobina.Mm58
                                    ? (IRelatorio)
                                        ExtratoCfeSatAutorizado79Mm80Mm.Criar().ComCFe(CFeProjections.ProjectedAsCFeDto(xml))
                                                                      .ComMargemEsquerda(
                                                                          DadosSistema.
                                                                              MargemEsquerdaImpressoraNaoFiscal)
                                                                      .ComRollPaper(
                                                                          DadosSistema.
                                                                              RollPaper)
                                                                      .ComEmpresaSimplesNacional(
                                                                          DadosSistema.EmpresaLogada.RegimeTributario
                                                                              .IsNot<RegimeNormal>())
                                                                      .ComEmpresaLogadaImagemComprimida(
                                                                          DadosSistema.EmpresaLogada.Imagem)
                                                                      .ComCodigoIbgeUf(
                                                                          DadosSistema.EmpresaLogada.Municipio?.Uf
                                                                              ?.CodigoIbge ?? 35).Build()
                                    : ExtratoCfeSatAutorizado56Mm57Mm58Mm.Criar().ComCFe(CFeProjections.ProjectedAsCFeDto(xml))
                                                                         .ComMargemEsquerda(
                                                                             DadosSistema.
                                                                                 MargemEsquerdaImpressoraNaoFiscal)
                                                                         .ComRollPaper(
                                                                             DadosSistema.
                                                                                 RollPaper)
                                                                         .ComEmpresaSimplesNacional(
                                                                             DadosSistema.EmpresaLogada.RegimeTributario
                                                                                 .IsNot<RegimeNormal>())
                                                                         .ComEmpresaLogadaImagemComprimida(
                                                                             DadosSistema.EmpresaLogada.Imagem)
                                                                         .ComCodigoIbgeUf(
                                                                             DadosSistema.EmpresaLogada.Municipio?.Uf?
                                                                                 .CodigoIbge ?? 35)
                                                                         .Build();
                    }

                    break;
                case TipoMovimentacao.NotaServicoEletronica:
                    {
                        // NFS-e has no report here; its content arrives ready in the bytes
                        // argument. It is saved with .html under the SnNacionalAbrasf standard and
                        // with .pdf otherwise.
                        var extensaoArquivo = DadosSistema.ConfiguracaoServidorDto.NFe.PadraoNfse == PadraoNfse.SnNacionalAbrasf ? ".html" : ".pdf";

                        // Example: number 77 gives "NFSe 00000077_<guid>.pdf", or "NFSe 00000077
                        // Cancelada_<guid>.pdf" at situation 4.
                        arquivo = dto.Situacao.Codigo.Equals(4)
                                       ? string.Format("NFSe {0,8:D8} Cancelada_{1}{2}", dto.Numero, Guid.NewGuid(), extensaoArquivo)
                                       : string.Format("NFSe {0,8:D8}_{1}{2}", dto.Numero, Guid.NewGuid(), extensaoArquivo);

                        relatorio = null;
                        break;
                    }
                default:

                    throw new Exception(
                        $"{ dto.Tipo.RetornarDescricao()} não possui impresso implementado!");
            }

            // A null name means there is no printed attachment, and the caller then sends without
            // one.
            if (arquivo == null)
            {
                return null;
            }

            string enderecoArquivo = Path.Combine(enderecoRelatorio, arquivo);

            // Ready-made content, as used for NFS-e, is written first. For types with a report,
            // the export below writes to the same path.
            if (bytes != null && bytes.Length > 0)
            {
                File.WriteAllBytes(enderecoArquivo, bytes);
            }

            //Adicionar opção através da configuração para proteger o documento
            if ((DadosSistema.ConfiguracaoDto.Geral.ProtegerPdfExportadoComSenha.Valor) &&
                (dto.Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().Length >= 6))
            {
                // With a report, DevExpress exports straight to a password-protected PDF, using
                // CopiarTexto(6) of the value RemoveCaracteresAlfanumerico returns for the
                // CPF/CNPJ.
                if (relatorio.IsNotNull())
                {
                    var options = new DevExpress.XtraPrinting.PdfExportOptions()
                    {
                        PasswordSecurityOptions =
                        {
                            OpenPassword = dto.Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico()
                                              .CopiarTexto(6)
                        }
                    };
                    relatorio?.Processar().ExportToPdf(enderecoArquivo, options);
                }
                else
                {
                    // Without a report, the file already written from bytes is encrypted with
                    // iTextSharp into a sibling named "<name>_protegido.pdf". The same
                    // six-character value is used as user and owner password, and printing and
                    // copying are allowed.
                    var diretorio = Path.GetDirectoryName(enderecoArquivo);
                    var arquivoSemExtensao = Path.GetFileNameWithoutExtension(enderecoArquivo);
                    var caminhoArquivoPdfProtegido = Path.Combine(diretorio,
                                                                  $@"{arquivoSemExtensao}_protegido.pdf");

                    using (Stream input = new FileStream(enderecoArquivo, FileMode.Open, FileAccess.Read, FileShare.Read))
                    using (Stream output = new FileStream(caminhoArquivoPdfProtegido, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        PdfEncryptor.Encrypt(new PdfReader(input), output,
                                             PdfWriter.ENCRYPTION_AES_128,
                                             dto.Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().CopiarTexto(6),
                                             dto.Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().CopiarTexto(6),
                                             PdfWriter.AllowPrinting | PdfWriter.AllowCopy);
                    }

                    // The protected copy is attached under the original display name, so the
                    // recipient does not see the _protegido suffix.
                    return new AnexoEmail(caminhoArquivoPdfProtegido, arquivo);
                }
            }
            else
            {
                // The null-conditional call exports only when a report exists; otherwise the
                // attachment points at the file written from bytes.
                relatorio?.Processar().ExportToPdf(enderecoArquivo);
            }

            return new AnexoEmail(enderecoArquivo, arquivo);
        }

        /// <summary>
        /// The authorized NFC-e XML is stored as base64 of gzip-compressed text. This decodes it
        /// and deserializes the result into NFeProc.
        /// </summary>
        private NFeProc ObterNFe(MovimentacaoDto movimentacao)
        {
            return (NFeProc)movimentacao.XmlTextoAutorizadoNfceCompactadoGZip.DecodificarBase64CompactoGzipParaString().StringXmlToObject(typeof(NFeProc));
        }

        /// <summary>
        /// Builds the cancelled NFC-e DANFE with the parameters Via, the cancellation protocol and
        /// the date, plus the NFeProc as the object. It uses A4 when configured, else 58 mm or
        /// 79/80 mm by TamanhoBobina, and returns the report already processed.
        /// </summary>
        private static XtraReport ObterDanfeNfceCancelado(NFeProc nfeProc, string protocoloCancelamento, DateTime dataAutorizacao)
        {
            var parametro = new Parametros
            {
                ListaDeParametros = new List<IParametro>()
                {
                    new Parametro
                    {
                        Tipo=typeof(int),
                        Titulo="Via",
                        Valor=0                          
                    },
                    new Parametro
                    {
                        Tipo=typeof(string),
                        Titulo="ProtocoloCancelamento",
                        Valor=protocoloCancelamento
                    },
                    new Parametro
                    {
                        Tipo=typeof(DateTime),
                        Titulo="DataAutorizacao",
                        Valor= dataAutorizacao
                    }
                },
                Objeto = nfeProc
            };

            if (DadosSistema.ConfiguracaoDto.Saida.ImprimirDanfeNfceEmFolhaA4.Valor)
            {
                return new RelatorioDanfeNfceCanceladoA4(nfeProc, DadosSistema.EmpresaLogada.Imagem)
                { Parametros = parametro }.Processar();
            }

            return DadosSistema.TamanhoBobina == TamanhoBobina.Mm58 ?

                new RelatorioDanfeNfceCancelado56Mm57Mm58Mm(
                    nfeProc, DadosSistema.MargemEsquerdaImpressoraNaoFiscal,
                    DadosSistema.EmpresaLogada.Imagem, DadosSistema.RollPaper)
                { Parametros = parametro }.Processar() :
                new RelatorioDanfeNfceCancelado79Mm80Mm(
                    nfeProc, DadosSistema.ImprimirDanfeResumidoNfce,
                    DadosSistema.MargemEsquerdaImpressoraNaoFiscal,
                    DadosSistema.EmpresaLogada.Imagem, DadosSistema.RollPaper)
                { Parametros = parametro }.Processar();
        }

        /// <summary>
        /// Cancellation receipt for NF-e, combining the authorized note and the cancellation event.
        /// Every tpImp other than 3 gets the portrait receipt with DadosSistema margins; tpImp 3
        /// gets the simplified receipt with client-configuration margins.
        /// </summary>
        protected XtraReport ObterComprovanteCancelamento(NFeProc nfeProc, ProcEventoNFe nfeProcEventoNfe, Parametros parametros)
        {
            var impressaoDfe =
                ImpressaoDfe.Criar()
                            .ComNFeProc(nfeProc)
                            .ComProcEventoNFe(nfeProcEventoNfe)
                            .Build();

            //RETRATO
            if (nfeProc.NFe.InfNFe.Ide.tpImp != 3)
            {
                return new RelatorioDanfeRetratoComprovanteCancelamento()
                    .ComImpressaoDfe(impressaoDfe)
                    .ComCpfCnpj(DadosSistema.EmpresaLogada.CpfCnpj)
                    .ComImagem(DadosSistema.EmpresaLogada.Imagem)
                    .ComMargemEsquerda(DadosSistema.MargemEsquerdaImpressoraNaoFiscalDanfeNfe)
                    .ComMargemSuperior(DadosSistema.MargemSuperiorImpressoraNaoFiscalDanfeNfe)
                    .ComParametros(parametros)
                    .Processar();
            }

            //SIMPLIFICADO(RESUMIDO)
            return new RelatorioDanfeSimplificadoComprovanteCancelamento()
                .ComImpressaoDfe(impressaoDfe)
                .ComMargemEsquerda(_configuracaoClientService.ObterConfiguracao().ImpressoraNaoFiscal.RetornarMargemEsquerda())
                .ComMargemSuperior(_configuracaoClientService.ObterConfiguracao().ImpressoraNaoFiscal.RetornarMargemSuperior())
                .ComParametros(parametros)
                .Processar();
        }

        /// <summary>
        /// Sends the boleto in its own message, using the boleto template and the address chosen by
        /// RetornarAnexoEmailBoleto. It does nothing when no attachment qualifies.
        /// </summary>
        private async Task EnviarEmailBoleto(ConfiguracaoEmailMovimentacaoDto configuracaoMovimentacao, string email)
        {
            var anexoEmailBoleto = RetornarAnexoEmailBoleto(configuracaoMovimentacao, email);

            if (anexoEmailBoleto.IsNull())
            {
                return;
            }

            // The recipient here is the address chosen for the boleto, not necessarily the
            // movement's recipient list.
            await EnviarEmail(configuracaoMovimentacao.ConfiguracaoEmailDto,
                configuracaoMovimentacao.ModeloEmailBoleto, anexoEmailBoleto.EmailDestinatario,
                anexoEmailBoleto.AnexoEmail);
        }

        /// <summary>
        /// Returns the boleto PDF and its recipient, or null. The gate returns null when boleto
        /// sending is off for this kind of note (NFS-e setting versus NF-e/NFC-e setting), when the
        /// movement has no boleto, when it has situation 4, or when the boleto template is the null
        /// object.
        /// </summary>
        private DestinatarioAnexoEmail RetornarAnexoEmailBoleto(ConfiguracaoEmailMovimentacaoDto configuracaoMovimentacao, string email)
        {
            if (!(_movimentacaoSelecionada.Tipo == TipoMovimentacao.NotaServicoEletronica ? DadosSistema.ConfiguracaoDto.Saida.EnviarBoletoNFSe.Valor : DadosSistema.ConfiguracaoDto.Saida.EnviarBoletoNFeNFCe.Valor)
                                                                                              || !configuracaoMovimentacao.MovimentacaoDto.TemBoleto
                                                                                              || configuracaoMovimentacao.MovimentacaoDto.Situacao.Codigo.Equals(4)
                                                                                              || configuracaoMovimentacao.ModeloEmailBoleto.Is<EmailModeloDtoNull>())
            {
                return null;
            }

            try
            {
                var recebimentoBoleto = configuracaoMovimentacao.MovimentacaoDto.PagamentosRecebimentos.OfType<RecebimentoDto>()
                                        .FirstOrDefault(x => x.IsBoleto);

                // The recipient is the boleto person's billing address, else their principal
                // address, else the list passed in. Example: empty billing, principal b@x gives
                // b@x; both empty gives the movement recipients.
                var emailCobranca = !string.IsNullOrEmpty(recebimentoBoleto?.Pessoa.EmailCobranca.Endereco) ?
                                    recebimentoBoleto.Pessoa.EmailCobranca.Endereco :
                                     recebimentoBoleto?.Pessoa.EmailPrincipal.Endereco;

                if (string.IsNullOrWhiteSpace(emailCobranca))
                {
                    emailCobranca = email;
                }

                // A movement flagged with a boleto but holding no boleto receipt yields nothing to
                // attach.
                if (recebimentoBoleto.IsNull())
                {
                    return null;
                }

                // The attachment name uses the prefix Boletos_NFS for NFS-e and Boletos_NF
                // otherwise, with the number padded to 9 digits. Example: number 1234 gives
                // "Boletos_NF000001234.pdf".
                var prefixoNomeArquivoBoleto = configuracaoMovimentacao.MovimentacaoDto.Tipo == TipoMovimentacao.NotaServicoEletronica ? "Boletos_NFS" : configuracaoMovimentacao.MovimentacaoDto.Tipo == TipoMovimentacao.NotaServicoEletronica ? "Boletos" : "Boletos_NF";

                // ImpressaoBoletoService produces the path of the boleto PDF; an empty path means
                // there is nothing to attach.
                var arquivoPdfBoletoEmail =
                    ImpressaoBoletoService.Init().ComBoletoProxyService(_boletoProxyService)
                                          .ObterPdfBoletos(configuracaoMovimentacao.MovimentacaoDto);

                if (string.IsNullOrWhiteSpace(arquivoPdfBoletoEmail))
                {
                    return null;
                }

                AnexoEmail anexoEmailBoleto;

                // Protection mirrors the fiscal PDF. It encrypts into "<name>_protegido.pdf" with
                // CopiarTexto(6) of the boleto person's cleaned CPF/CNPJ as both passwords, and
                // does so only when that value has at least 6 characters.
                if ((DadosSistema.ConfiguracaoDto.Geral.ProtegerPdfExportadoComSenha.Valor)
                                                                                         && recebimentoBoleto.IsNotNull() &&
                    (recebimentoBoleto.Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().Length >= 6))
                {
                    var diretorio = Path.GetDirectoryName(arquivoPdfBoletoEmail);
                    var arquivoSemExtensao = Path.GetFileNameWithoutExtension(arquivoPdfBoletoEmail);
                    var caminhoArquivoPdfProtegido = Path.Combine(diretorio,
                                                                  $@"{arquivoSemExtensao}_protegido.pdf");

                    using (Stream input = new FileStream(arquivoPdfBoletoEmail, FileMode.Open, FileAccess.Read, FileShare.Read))
                    using (Stream output = new FileStream(caminhoArquivoPdfProtegido, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        PdfEncryptor.Encrypt(new PdfReader(input), output,
                                             PdfWriter.ENCRYPTION_AES_128,
                                             recebimentoBoleto.Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().CopiarTexto(6),
                                             recebimentoBoleto.Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().CopiarTexto(6),
                                             PdfWriter.AllowPrinting | PdfWriter.AllowCopy);
                    }

                    anexoEmailBoleto = new AnexoEmail(caminhoArquivoPdfProtegido,
                        $"{prefixoNomeArquivoBoleto}{configuracaoMovimentacao.MovimentacaoDto.Numero:D9}.pdf");
                }
                else
                    anexoEmailBoleto = new AnexoEmail(arquivoPdfBoletoEmail,
                        $"{prefixoNomeArquivoBoleto}{configuracaoMovimentacao.MovimentacaoDto.Numero:D9}.pdf");

                return new DestinatarioAnexoEmail(emailCobranca, anexoEmailBoleto);
            }
            catch (Exception e)
            {
                // Errors are logged and turned into "no boleto", so the calling e-mail flow
                // carries on.
                LoggerFactory.CreateLog().LogError(e.Message, e);

                //muito provavelmente a empresa nao possui um layout de boleto
                return null;
            }
        }

        /// <summary>
        /// Carrier copy: the same printed and XML files, in that order, sent with the carrier
        /// template to the carrier's addresses.
        /// </summary>
        private async Task EnviarEmailTransportadora(ConfiguracaoEmailMovimentacaoDto configuracaoEmailMovimentacaoDto,
            AnexoEmail anexoXml, AnexoEmail anexoImpresso)
        {
            string email = RetornarEmailTransportadora(configuracaoEmailMovimentacaoDto.MovimentacaoDto);

            await EnviarEmail(configuracaoEmailMovimentacaoDto.ConfiguracaoEmailDto,
                configuracaoEmailMovimentacaoDto.ModeloEmailTransportadora, email, anexoImpresso, anexoXml);
        }

        /// <summary>
        /// The carrier's principal address followed by its non-empty NF-e addresses,
        /// semicolon-terminated; null when there are none. Requires a movement with Transportadora
        /// set.
        /// </summary>
        private string RetornarEmailTransportadora(MovimentacaoDto dto)
        {
            string emailDestinatario = null;

            if (string.IsNullOrEmpty(dto.Transportadora.EmailPrincipal.Endereco) == false)
            {
                emailDestinatario = dto.Transportadora.EmailPrincipal.Endereco + ";";
            }

            emailDestinatario = dto.Transportadora.EmailsNfe.Where(x => string.IsNullOrEmpty(x.Endereco) == false).
                        Aggregate(emailDestinatario, (current, enderecoEletronicoDto) => current +
                                     $"{ enderecoEletronicoDto.Endereco};");
            return emailDestinatario;
        }

        /// <summary>
        /// Replaces the movement used by later sends on this instance. The typed address, the
        /// automatic flag and the file generator are kept.
        /// </summary>
        public void SetarMovimentacao(MovimentacaoDto movimentacao)
        {
            _movimentacaoSelecionada = movimentacao;
        }
    }
}
