/*
 * Turns a selected movement, or a ready report, into PDF attachments and sends them to a phone
 * number through WhatsAppService. The public Compartilhar methods first ask the user for the
 * destination phone. They then load the movement's WhatsApp configuration from the server, render
 * the document chosen by movement type into a MemoryStream and wrap it as Base64 in a
 * DadosArquivoFtp, adding boletos on the fiscal path. The list goes to WhatsAppService with a
 * message template picked by ObterMensagemModeloWhatsapp, while a loader overlay is hidden in
 * finally blocks or the entry points' catch. The four injected fields are set only by the
 * parameterized Criar, so a parameterless instance suits only members that never read them, such
 * as ExecutarCompartilhamentoWhatsAppProdutoAsync.
 */
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Core.Tef.Request;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Enderecos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.ConsultaSituacaoLoteNotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfePaisagem;
using MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfeRetrato;
using MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfeSimplificado;
using MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfeSimplificadoTipo2;
using MelriRa.Infrastructure.Crosscutting.Report.DanfeNFCe;
using MelriRa.Infrastructure.Crosscutting.Report.ExtratoSat;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using MelriRa.Infrastructure.Crosscutting.Report.RegistroVenda;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp.Classes;
using iTextSharp.text.pdf;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Reports;
using Otus.Infraestrutura.Reports.Dav;
using Otus.Infraestrutura.Reports.DavOs;
using Otus.Infraestrutura.Reports.Orcamento;
using Otus.Infraestrutura.Reports.PreVenda;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
namespace Otus.Infraestrutura.Services
{
    public class CompartilharWhatsAppService
    {
        /// <summary>
        /// Server channel used for the movement configuration, template lookups and DANFe/NFC-e
        /// data; the phone lookup goes through DadosSistema.GetService() instead.
        /// </summary>
        private readonly IWService _service;
        /// <summary>
        /// Movement being shared: its Pessoa.Id drives the phone prompt and its Id the
        /// configuration fetch, while the fiscal report switch reads its Tipo, Situacao and Pessoa.
        /// </summary>
        private readonly MovimentacaoBaseDto _movimentacaoSelecionada;
        /// <summary>
        /// Handed to ImpressaoBoletoService when the boleto PDF for the movement is requested.
        /// </summary>
        private readonly IBoletoProxyService _boletoProxyService;
        /// <summary>
        /// Supplies the non-fiscal printer margins used by the simplified DANFe layout and the
        /// simplified cancellation receipt.
        /// </summary>
        private readonly IConfiguracaoClientService _configuracaoClientService;

        /// <summary>
        /// Private so instances come from Criar; the dependencies are stored as given, without null
        /// checks.
        /// </summary>
        private CompartilharWhatsAppService(IWService service, MovimentacaoBaseDto movimentacaoSelecionada, IBoletoProxyService boletoProxyService, IConfiguracaoClientService configuracaoClientService)
        {
            _service = service;
            _movimentacaoSelecionada = movimentacaoSelecionada;
            _boletoProxyService = boletoProxyService;
            _configuracaoClientService = configuracaoClientService;
        }

        /// <summary>
        /// Leaves every field null; see the parameterless Criar.
        /// </summary>
        private CompartilharWhatsAppService()
        {
        }

        /// <summary>
        /// Returns an instance with no service, movement or proxies. A movement-based entry point
        /// called on it fails at the first field access inside its try, and that failure is shown
        /// to the user by its catch.
        /// </summary>
        public static CompartilharWhatsAppService Criar()
        {
            return new CompartilharWhatsAppService();
        }
        /// <summary>
        /// Builds the instance used by the movement-sharing entry points.
        /// </summary>
        public static CompartilharWhatsAppService Criar(IWService service, MovimentacaoBaseDto movimentacaoSelecionada, IBoletoProxyService boletoProxyService, IConfiguracaoClientService configuracaoClientService)
        {
            return new CompartilharWhatsAppService(service, movimentacaoSelecionada, boletoProxyService, configuracaoClientService);
        }

        /// <summary>
        /// Shares a non-fiscal document of the selected movement. The report is chosen from the
        /// configuration's MovimentacaoDto.Tipo, whereas tipo and cancelado only select the message
        /// template. callback receives the phone after a send that did not fault.
        /// </summary>
        public async Task CompartilharDocumentoAuxiliarSaidaAsync(Action<string> callback, TipoMovimentacao tipo, bool cancelado)
        {
            try
            {
                var telefone = RetornarNumeroWhatsAppDestinatario(_movimentacaoSelecionada);
                // A dismissed dialog or an empty number stops here; the catch below turns the
                // exception into a user message, so nothing is sent.
                if (string.IsNullOrEmpty(telefone)) throw new Exception("Não será compartilhado. Telefone não informado.");

                // The configuration is fetched only after a phone is confirmed, so a cancelled
                // prompt costs no server call.
                var resultado = ObterConfiguracaoMovimentacaoSelecionada();

                await ExecutarCompartilhamentoWhatsAppDocumentoAuxiliarSaidaAsync(resultado, telefone, callback, tipo, cancelado);
            }
            catch (Exception ex)
            {
                // The loader is hidden here because a failure can occur while
                // ObterConfiguracaoMovimentacaoSelecionada still shows it. The error is displayed
                // rather than rethrown, so callers of this method never see the exception.
                LoaderProcessoService.EsconderLoader();
                HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Builds the candidate list in priority order: the WhatsApp phone if its number is filled,
        /// then all cell phones, and the main phone only when both gave nothing. With two or more
        /// candidates the user picks one from a combo box; otherwise the single candidate's number
        /// is pre-filled in an editable text prompt. Returns null when no phone comes back from
        /// either dialog. Example: a WhatsApp number plus two cells gives three entries and the
        /// combo box; no WhatsApp number and no cells gives only the main phone in the text prompt.
        /// </summary>
        private string RetornarNumeroWhatsAppDestinatario(MovimentacaoBaseDto dto)
        {
            // The person is loaded again from the server by Pessoa.Id, so the phones come from the
            // stored record for that id.
            var pessoa = DadosSistema.GetService().Canal<IPessoaModuleService, PessoaDto>(service => service.ObterPessoaPorId(dto.Pessoa.Id));

            var telefoneWhatsApp = new List<TelefoneDto>();
            if (!string.IsNullOrEmpty(pessoa.TelefoneWhatsApp.Numero)) telefoneWhatsApp.Add(pessoa.TelefoneWhatsApp);
            telefoneWhatsApp.AddRange(pessoa.Celulares);
            // After this fallback the list holds at least one entry, so the else branch below sees
            // exactly one.
            if (!telefoneWhatsApp.Any()) telefoneWhatsApp.Add(pessoa.TelefonePrincipal);

            if (telefoneWhatsApp.Count > 1)
            {
                var (_, telefoneDto) = DialogoFactory.MostrarDialogoComboBox<TelefoneDto>("Informe o celular com DDD e número.", "WhatsApp", telefoneWhatsApp, "ToText");

                // If the combo box returns no phone, the ?. yields null and the caller aborts.
                return telefoneDto?.Numero;
            }
            else
            {
                var telefone = string.Empty;
                if (telefoneWhatsApp.Count == 1) telefone = telefoneWhatsApp.FirstOrDefault().Numero;

                // telefone is passed by ref, so the prompt both shows the pre-filled number and
                // returns the edited one; any result other than OK aborts with null.
                if (DialogoFactory.MostrarDialogoEntradaString(ref telefone, "WhatsApp", "Informe o celular com DDD e número.") != MessageBoxResult.OK) return null;

                return telefone;
            }
        }

        /// <summary>
        /// The loader is shown only around the server call; if the call throws, it stays visible
        /// until the entry point's catch hides it.
        /// </summary>
        private ConfiguracaoWhatsAppMovimentacaoDto ObterConfiguracaoMovimentacaoSelecionada()
        {
            LoaderProcessoService.MostrarLoader("Obtendo configuração do e-mail...");

            // Asks the module service for the WhatsApp configuration of the selected movement by
            // Id. The returned DTO carries the MovimentacaoDto and the XML and printed data used
            // later to build the documents.
            var dto = _service.Canal<IMovimentacaoSaidaModuleService, ConfiguracaoWhatsAppMovimentacaoDto>(x => x.ObterConfiguracaoWhatsAppAsync(_movimentacaoSelecionada.Id));

            LoaderProcessoService.EsconderLoader();

            return dto;
        }

        /// <summary>
        /// Produces at most one attachment for the auxiliary document and sends it. The finally
        /// hides the loader even when report building or sending throws, and the exception then
        /// goes to the caller's catch.
        /// </summary>
        private async Task ExecutarCompartilhamentoWhatsAppDocumentoAuxiliarSaidaAsync(ConfiguracaoWhatsAppMovimentacaoDto resultado, string telefone, Action<string> callback, TipoMovimentacao tipo, bool cancelado)
        {
            LoaderProcessoService.MostrarLoader("Enviando arquivos...");

            try
            {
                // Built from the configuration's MovimentacaoDto, not from the field, so the
                // report uses the data returned by the server.
                var arquivoEnvioPdfDocumentoFiscal = RetornarArquivoEnvioPdfDocumentoAuxiliar(resultado.MovimentacaoDto);
                var arquivos = new List<DadosArquivoFtp>();
                if (arquivoEnvioPdfDocumentoFiscal.IsNotNull())
                    arquivos.Add(arquivoEnvioPdfDocumentoFiscal);

                // Awaiting this call also waits for the ContinueWith continuation, so the callback
                // has run before finally hides the loader.
                await CompartilharArquivosAsync(arquivos, telefone, callback, tipo, cancelado);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Picks a report class by movement type, exports it to PDF in memory and packages it with
        /// a WhatsApp file type. For Dav, DavOs and Orcamento, PAF-ECF mode switches to the
        /// DAV-style reports; purchase orders also receive _service. Any other type throws with its
        /// description in the message.
        /// </summary>
        private DadosArquivoFtp RetornarArquivoEnvioPdfDocumentoAuxiliar(MovimentacaoDto movimentacaoDto)
        {
            IRelatorio relatorio;
            TipoArquivoWhatsApp tipoArquivo;
            // info is the DescricaoPafEcf description of the type; it prefixes the file name and
            // the error text.
            var info = HelperEnum.RetornarDescricaoPeloValor<DescricaoPafEcfAttribute>(movimentacaoDto.Tipo);
            // The number is padded to eight digits, so number 123 with description X gives "X
            // 00000123.pdf".
            var nomeArquivo = $"{info} {movimentacaoDto.Numero:D8}.pdf";

            switch (movimentacaoDto.Tipo)
            {
                case TipoMovimentacao.Dav:
                    tipoArquivo = TipoArquivoWhatsApp.PreVenda;
                    relatorio = !DadosSistema.IsPafEcf ? (IRelatorio)new RelatorioPedidoVenda(movimentacaoDto) : new RelatorioDav(movimentacaoDto);
                    break;
                case TipoMovimentacao.DavOs:
                    tipoArquivo = TipoArquivoWhatsApp.OrdemServico;
                    relatorio = !DadosSistema.IsPafEcf ? (IRelatorio)new RelatorioOrdemServico(movimentacaoDto) : new RelatorioDavOs(movimentacaoDto);
                    break;
                case TipoMovimentacao.PedidoCompra:
                    tipoArquivo = TipoArquivoWhatsApp.PedidoCompra;
                    relatorio = new RelatorioPedidoCompra(movimentacaoDto, _service);
                    break;
                case TipoMovimentacao.Orcamento:
                    tipoArquivo = TipoArquivoWhatsApp.Orcamento;
                    relatorio = !DadosSistema.IsPafEcf ? (IRelatorio)new RelatorioOrcamento(movimentacaoDto) : new RelatorioDavOrcamento(movimentacaoDto);
                    break;
                case TipoMovimentacao.PreVenda:
                    // A pre-sale is attached with the NotaFiscalVenda file type.
                    tipoArquivo = TipoArquivoWhatsApp.NotaFiscalVenda;
                    // When ImprimirPreVendaEmFolhaA4 is false the roll width decides: Mm57 uses
                    // the 56/57/58 mm layout and any other width the 79/80 mm layout. When it is
                    // true, RelatorioPreVendaReduzido is used. The two roll reports take the
                    // column flag and the margin in different argument orders.
                    relatorio = !(DadosSistema.ConfiguracaoDto.Saida.ImprimirPreVendaEmFolhaA4.Valor)
                        ? DadosSistema.TamanhoBobina != TamanhoBobina.Mm57 ? (IRelatorio)new RelatorioPreVenda79Mm80Mm(movimentacaoDto, DadosSistema.ImprimirItemResumidoEm40Colunas, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper) : new RelatorioPreVenda56Mm57Mm58Mm(movimentacaoDto, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.ImprimirItemResumidoEm40Colunas, DadosSistema.RollPaper)
                        : new RelatorioPreVendaReduzido(movimentacaoDto);
                    break;
                default:
                    throw new Exception($"{info} não possui impresso implementado!");
            }

            var memoryStream = new MemoryStream();
            // A password is applied only when the setting is on and the CpfCnpj after
            // RemoveCaracteresAlfanumerico has at least six characters. The open password is
            // CopiarTexto of that string with length six; otherwise the PDF is exported without a
            // password.
            if (DadosSistema.ConfiguracaoDto.Geral.ProtegerPdfExportadoComSenha.Valor && HelperString.RemoveCaracteresAlfanumerico(movimentacaoDto.Pessoa.CpfCnpj).Length >= 6)
                relatorio.Processar().ExportToPdf(memoryStream, new PdfExportOptions { PasswordSecurityOptions = { OpenPassword = HelperString.CopiarTexto(HelperString.RemoveCaracteresAlfanumerico(movimentacaoDto.Pessoa.CpfCnpj), 6) } });
            else
                relatorio.Processar().ExportToPdf(memoryStream);

            // The attachment carries the file name, the Base64 of the stream's buffer, the
            // WhatsApp file type and that type's description as its sharing label.
            return DadosArquivoFtp.Criar().ComArquivoEnvio(Objeto<ArquivoEnvio>.Criar.ComNomeArquivo(nomeArquivo).ComArquivoBase64(Convert.ToBase64String(memoryStream.GetBuffer()))).ComTipoArquivoWhatsApp(tipoArquivo).ComTipoArquivoCompartilhando(tipoArquivo.RetornarDescricao());
        }

        /// <summary>
        /// Sends the files with the proxy, the WhatsApp server address, the logged company's
        /// CpfCnpj and the template for tipo/cancelado. ObterMensagemModeloWhatsapp runs
        /// synchronously while the builder is assembled, so a template lookup blocks before sending
        /// starts. On fault the continuation shows the exception and skips the callback. Otherwise
        /// a non-empty result string is shown in a confirmation dialog and then callback receives
        /// the phone. Exceptions thrown inside the continuation surface at the caller's await.
        /// </summary>
        private async Task CompartilharArquivosAsync(IEnumerable<DadosArquivoFtp> arquivos, string telefone, Action<string> callback, TipoMovimentacao tipo, bool cancelado)
        {
            await WhatsAppService.Criar().ComProxy(DadosSistema.ObterProxy())
                .ComTelefone(telefone)
                .ComArquivos(arquivos)
                .ComMensagemWhatsApp(ObterMensagemModeloWhatsapp(tipo, cancelado))
                .ComEnderecoServidor(DadosSistema.EnderecoServidorWhatsApp)
                .ComCpfCnpjEmitente(DadosSistema.EmpresaLogada.CpfCnpj)
                .Compartilhar()
                .ContinueWith(task =>
                {
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                        return;
                    }

                    if (!string.IsNullOrEmpty(task.Result))
                        DialogoFactory.MostrarDialogoConfirma(task.Result);

                    callback.Invoke(telefone);
                });
        }

        /// <summary>
        /// Each type reads a template reference from the configuration. When the reference is
        /// empty, the general MensagemWhatsApp text is used; otherwise the template is fetched by
        /// reference from the server and its Mensagem returned, blocking on .Result. For fiscal
        /// types cancelado switches to the cancellation template. Types without a case, such as
        /// NotaFiscalMDFe or CupomFiscalEletronicoModelo1, return an empty string.
        /// </summary>
        public string ObterMensagemModeloWhatsapp(TipoMovimentacao tipo, bool cancelado)
        {
            var mensagem = string.Empty;

            switch (tipo)
            {
                // Purchase orders take their template reference from the Entrada configuration;
                // every other case reads Saida.
                case TipoMovimentacao.PedidoCompra:
                    mensagem = DadosSistema.ConfiguracaoDto.Entrada.ModeloMensagemPedidoCompra.Referencia.IsNullOrEmpty()
                    ? DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp.Valor
                    : _service.Canal<IMensagemWhatsappModeloModuleService, Task<MensagemWhatsappModeloDto>>(x => x.ObterPorReferencia(DadosSistema.ConfiguracaoDto?.Entrada?.ModeloMensagemPedidoCompra?.Referencia)).Result.Mensagem;
                    break;
                case TipoMovimentacao.Dav:
                    mensagem = DadosSistema.ConfiguracaoDto.Saida.ModeloMensagemDav.Referencia.IsNullOrEmpty()
                    ? DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp.Valor
                    : _service.Canal<IMensagemWhatsappModeloModuleService, Task<MensagemWhatsappModeloDto>>(x => x.ObterPorReferencia(DadosSistema.ConfiguracaoDto?.Saida?.ModeloMensagemDav?.Referencia)).Result.Mensagem;
                    break;
                case TipoMovimentacao.DavOs:
                    mensagem = DadosSistema.ConfiguracaoDto.Saida.ModeloMensagemDavOs.Referencia.IsNullOrEmpty()
                    ? DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp.Valor
                    : _service.Canal<IMensagemWhatsappModeloModuleService, Task<MensagemWhatsappModeloDto>>(x => x.ObterPorReferencia(DadosSistema.ConfiguracaoDto?.Saida?.ModeloMensagemDavOs?.Referencia)).Result.Mensagem;
                    break;
                case TipoMovimentacao.Orcamento:
                    mensagem = DadosSistema.ConfiguracaoDto.Saida.ModeloMensagemOrcamento.Referencia.IsNullOrEmpty()
                    ? DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp.Valor
                    : _service.Canal<IMensagemWhatsappModeloModuleService, Task<MensagemWhatsappModeloDto>>(x => x.ObterPorReferencia(DadosSistema.ConfiguracaoDto?.Saida?.ModeloMensagemOrcamento?.Referencia)).Result.Mensagem;
                    break;
                case TipoMovimentacao.PreVenda:
                    mensagem = DadosSistema.ConfiguracaoDto.Saida.ModeloMensagemPreVenda.Referencia.IsNullOrEmpty()
                    ? DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp.Valor
                    : _service.Canal<IMensagemWhatsappModeloModuleService, Task<MensagemWhatsappModeloDto>>(x => x.ObterPorReferencia(DadosSistema.ConfiguracaoDto?.Saida?.ModeloMensagemPreVenda?.Referencia)).Result.Mensagem;
                    break;
                // NotaFiscalEletronica, CupomFiscalEletronico and NotaFiscalCTeEletronica all
                // share the NotaFiscalEletronica templates, normal and cancelled.
                case TipoMovimentacao.NotaFiscalEletronica:
                    mensagem = cancelado
                        ? DadosSistema.ConfiguracaoDto.Saida.ModeloMensagemNotaFiscalEletronicaCancelada.Referencia.IsNullOrEmpty()
                            ? DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp.Valor
                            : _service.Canal<IMensagemWhatsappModeloModuleService, Task<MensagemWhatsappModeloDto>>(x => x.ObterPorReferencia(DadosSistema.ConfiguracaoDto?.Saida?.ModeloMensagemNotaFiscalEletronicaCancelada?.Referencia)).Result.Mensagem
                        : DadosSistema.ConfiguracaoDto.Saida.ModeloMensagemNotaFiscalEletronica.Referencia.IsNullOrEmpty()
                        ? DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp.Valor
                        : _service.Canal<IMensagemWhatsappModeloModuleService, Task<MensagemWhatsappModeloDto>>(x => x.ObterPorReferencia(DadosSistema.ConfiguracaoDto?.Saida?.ModeloMensagemNotaFiscalEletronica?.Referencia)).Result.Mensagem;
                    break;
                case TipoMovimentacao.CupomFiscalEletronico:
                    mensagem = cancelado
                        ? DadosSistema.ConfiguracaoDto.Saida.ModeloMensagemNotaFiscalEletronicaCancelada.Referencia.IsNullOrEmpty()
                            ? DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp.Valor
                            : _service.Canal<IMensagemWhatsappModeloModuleService, Task<MensagemWhatsappModeloDto>>(x => x.ObterPorReferencia(DadosSistema.ConfiguracaoDto?.Saida?.ModeloMensagemNotaFiscalEletronicaCancelada?.Referencia)).Result.Mensagem
                        : DadosSistema.ConfiguracaoDto.Saida.ModeloMensagemNotaFiscalEletronica.Referencia.IsNullOrEmpty()
                        ? DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp.Valor
                        : _service.Canal<IMensagemWhatsappModeloModuleService, Task<MensagemWhatsappModeloDto>>(x => x.ObterPorReferencia(DadosSistema.ConfiguracaoDto?.Saida?.ModeloMensagemNotaFiscalEletronica?.Referencia)).Result.Mensagem;
                    break;
                case TipoMovimentacao.NotaFiscalCTeEletronica:
                    mensagem = cancelado
                        ? DadosSistema.ConfiguracaoDto.Saida.ModeloMensagemNotaFiscalEletronicaCancelada.Referencia.IsNullOrEmpty()
                            ? DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp.Valor
                            : _service.Canal<IMensagemWhatsappModeloModuleService, Task<MensagemWhatsappModeloDto>>(x => x.ObterPorReferencia(DadosSistema.ConfiguracaoDto?.Saida?.ModeloMensagemNotaFiscalEletronicaCancelada?.Referencia)).Result.Mensagem
                        : DadosSistema.ConfiguracaoDto.Saida.ModeloMensagemNotaFiscalEletronica.Referencia.IsNullOrEmpty()
                        ? DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp.Valor
                        : _service.Canal<IMensagemWhatsappModeloModuleService, Task<MensagemWhatsappModeloDto>>(x => x.ObterPorReferencia(DadosSistema.ConfiguracaoDto?.Saida?.ModeloMensagemNotaFiscalEletronica?.Referencia)).Result.Mensagem;
                    break;
                // SAT coupons use the CupomFiscalEletronico template settings, which are separate
                // from those used by the CupomFiscalEletronico type above.
                case TipoMovimentacao.CupomFiscalSatEletronico:
                    mensagem = cancelado
                        ? DadosSistema.ConfiguracaoDto.Saida.ModeloMensagemCupomFiscalEletronicoCancelado.Referencia.IsNullOrEmpty()
                            ? DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp.Valor
                            : _service.Canal<IMensagemWhatsappModeloModuleService, Task<MensagemWhatsappModeloDto>>(x => x.ObterPorReferencia(DadosSistema.ConfiguracaoDto?.Saida?.ModeloMensagemCupomFiscalEletronicoCancelado?.Referencia)).Result.Mensagem
                        : DadosSistema.ConfiguracaoDto.Saida.ModeloMensagemCupomFiscalEletronico.Referencia.IsNullOrEmpty()
                        ? DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp.Valor
                        : _service.Canal<IMensagemWhatsappModeloModuleService, Task<MensagemWhatsappModeloDto>>(x => x.ObterPorReferencia(DadosSistema.ConfiguracaoDto?.Saida?.ModeloMensagemCupomFiscalEletronico?.Referencia)).Result.Mensagem;
                    break;
                // Service invoices have their own normal and cancelled template references.
                case TipoMovimentacao.NotaFiscalServico:
                    mensagem = cancelado
                        ? DadosSistema.ConfiguracaoDto.Saida.ModeloMensagemNotaFiscalServicoEletronicaCancelada.Referencia.IsNullOrEmpty()
                            ? DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp.Valor
                            : _service.Canal<IMensagemWhatsappModeloModuleService, Task<MensagemWhatsappModeloDto>>(x => x.ObterPorReferencia(DadosSistema.ConfiguracaoDto?.Saida?.ModeloMensagemNotaFiscalServicoEletronicaCancelada?.Referencia)).Result.Mensagem
                        : DadosSistema.ConfiguracaoDto.Saida.ModeloMensagemNotaFiscalServicoEletronica.Referencia.IsNullOrEmpty()
                        ? DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp.Valor
                        : _service.Canal<IMensagemWhatsappModeloModuleService, Task<MensagemWhatsappModeloDto>>(x => x.ObterPorReferencia(DadosSistema.ConfiguracaoDto?.Saida?.ModeloMensagemNotaFiscalServicoEletronica?.Referencia)).Result.Mensagem;
                    break;
                default:
                    break;
            }

            // Empty when the type has no case; it can also be null if the configured general text
            // is null.
            return mensagem;
        }

        /// <summary>
        /// Shares the fiscal document of the selected movement plus its boletos, if any. The flow
        /// and error handling match the auxiliary entry point, but the document comes from
        /// RetornarArquivoEnvioPdfDocumentoFiscal, which switches on the movement field's Tipo and
        /// Situacao.
        /// </summary>
        public async Task CompartilharDocumentoFiscalAsync(Action<string> callback, TipoMovimentacao tipo, bool cancelado)
        {
            try
            {
                var telefone = RetornarNumeroWhatsAppDestinatario(_movimentacaoSelecionada);
                if (string.IsNullOrEmpty(telefone)) throw new Exception("Não será compartilhado. Telefone não informado.");

                var resultado = ObterConfiguracaoMovimentacaoSelecionada();

                await ExecutarCompartilhamentoWhatsAppDocumentoFiscalAsync(resultado, telefone, callback, tipo, cancelado);
            }
            catch (Exception ex)
            {
                LoaderProcessoService.EsconderLoader();
                HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Collects the fiscal PDF and the boleto PDF, skipping whichever is null, and sends both
        /// in one share. impresso carries ready NFSe bytes and is read only for service invoices.
        /// The list may end up empty and is passed on unchanged.
        /// </summary>
        private async Task ExecutarCompartilhamentoWhatsAppDocumentoFiscalAsync(ConfiguracaoWhatsAppMovimentacaoDto configuracaoMovimentacao, string telefone, Action<string> callback, TipoMovimentacao tipo, bool cancelado, byte[] impresso = null)
        {
            LoaderProcessoService.MostrarLoader("Enviando arquivos...");

            try
            {
                // NotaFiscalMDFe gets no document attachment, but its boletos are still considered
                // below.
                var arquivoEnvioPdfDocumentoFiscal = tipo == TipoMovimentacao.NotaFiscalMDFe ? null : RetornarArquivoEnvioPdfDocumentoFiscal(_movimentacaoSelecionada, configuracaoMovimentacao, impresso);
                // Boletos are added after the fiscal document, so the fiscal file comes first in
                // the list.
                var arquivoEnvioPdfBoletos = RetornarArquivoEnvioPdfBoletos(configuracaoMovimentacao);
                var arquivos = new List<DadosArquivoFtp>();
                if (arquivoEnvioPdfDocumentoFiscal.IsNotNull())
                    arquivos.Add(arquivoEnvioPdfDocumentoFiscal);
                if (arquivoEnvioPdfBoletos.IsNotNull())
                    arquivos.Add(arquivoEnvioPdfBoletos);

                await CompartilharArquivosAsync(arquivos, telefone, callback, tipo, cancelado);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// The authorised XML is stored Base64-encoded and GZip-compressed; it is decoded to a
        /// string and deserialized into NFeProc.
        /// </summary>
        private NFeProc ObterNFe(MovimentacaoDto movimentacao)
        {
            return (NFeProc)movimentacao.XmlTextoAutorizadoNfceCompactadoGZip.DecodificarBase64CompactoGzipParaString().StringXmlToObject(typeof(NFeProc));
        }

        /// <summary>
        /// Via is 0 here, while the fiscal reports in RetornarArquivoEnvioPdfDocumentoFiscal use 1;
        /// the protocol and date come from the caller's history entry. The A4 setting wins, and
        /// otherwise the roll width picks the 56/57/58 mm or 79/80 mm layout. The report is
        /// processed before it is returned.
        /// </summary>
        private static XtraReport ObterDanfeNfceCancelado(NFeProc nfeProc, string protocoloCancelamento, DateTime dataAutorizacao)
        {
            IList<IParametro> parametros = new List<IParametro>
            {
                new Parametro { Tipo = typeof(int), Titulo = "Via", Valor = 0 },
                new Parametro { Tipo = typeof(string), Titulo = "ProtocoloCancelamento", Valor = protocoloCancelamento },
                new Parametro { Tipo = typeof(DateTime), Titulo = "DataAutorizacao", Valor = dataAutorizacao },
            };

            var parametrosRelatorio = new Parametros
            {
                ListaDeParametros = parametros,
                Objeto = nfeProc
            };


            if (DadosSistema.ConfiguracaoDto.Saida.ImprimirDanfeNfceEmFolhaA4.Valor)
            {
                var relatorio = new RelatorioDanfeNfceCanceladoA4(nfeProc, DadosSistema.EmpresaLogada.Imagem);
                // The A4 report gets its parameters by assignment, the roll layouts in an object
                // initializer; either way they are set before Processar.
                relatorio.Parametros = parametrosRelatorio;
                return relatorio.Processar();
            }
            else
            {
                if (DadosSistema.TamanhoBobina == TamanhoBobina.Mm57)
                {
                    return new RelatorioDanfeNfceCancelado56Mm57Mm58Mm(nfeProc, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.EmpresaLogada.Imagem, DadosSistema.RollPaper) { Parametros = parametrosRelatorio }.Processar();
                }
                else
                {
                    return new RelatorioDanfeNfceCancelado79Mm80Mm(nfeProc, DadosSistema.ImprimirDanfeResumidoNfce, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.EmpresaLogada.Imagem, DadosSistema.RollPaper) { Parametros = parametrosRelatorio }.Processar();
                }
            }
        }
        /// <summary>
        /// A tpImp of 3 selects the simplified receipt, with margins from the client
        /// configuration's non-fiscal printer. Any other value uses the portrait receipt with the
        /// logged company's CpfCnpj, image and DANFe margins. Both receive the same parameters and
        /// are processed before returning.
        /// </summary>
        protected XtraReport ObterComprovanteCancelamento(NFeProc nfeProc, ProcEventoNFe nfeProcEventoNfe, Parametros parametros)
        {
            // ImpressaoDfe combines the authorised NFeProc and its cancellation event for the
            // receipt.
            var impressaoDfe = ImpressaoDfe.Criar().ComNFeProc(nfeProc).ComProcEventoNFe(nfeProcEventoNfe).Build();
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
            else
            {
                return new RelatorioDanfeSimplificadoComprovanteCancelamento()
                .ComImpressaoDfe(impressaoDfe)
                .ComMargemEsquerda(_configuracaoClientService.ObterConfiguracao().ImpressoraNaoFiscal.RetornarMargemEsquerda())
                .ComMargemSuperior(_configuracaoClientService.ObterConfiguracao().ImpressoraNaoFiscal.RetornarMargemSuperior())
                .ComParametros(parametros)
                .Processar();
            }
        }

        /// <summary>
        /// Chooses the file type, name and report for a fiscal movement, then exports it;
        /// NotaFiscalServico uses the supplied bytes instead of a report. Cancelled
        /// NotaFiscalEletronica and NotaFiscalCTeEletronica yield a cancellation receipt, and a
        /// cancelled CupomFiscalEletronico a cancelled DANFe. Authorised ones get a DANFe whose
        /// layout follows the A4 and roll settings for CupomFiscalEletronico and tpImp otherwise.
        /// SAT coupons yield an extract and CupomFiscalEletronicoModelo1 a sales record; other
        /// types throw.
        /// </summary>
        private DadosArquivoFtp RetornarArquivoEnvioPdfDocumentoFiscal(MovimentacaoBaseDto dto, ConfiguracaoWhatsAppMovimentacaoDto configuracaoMovimentacao, byte[] impressoPdfBytes)
        {
            string nomeArquivo;
            IRelatorio relatorio;
            // Starting value; each case that reaches the export keeps or overwrites it.
            var tipo = TipoArquivoWhatsApp.Sefaz;
            switch (dto.Tipo)
            {
                case TipoMovimentacao.NotaFiscalEletronica:
                case TipoMovimentacao.NotaFiscalCTeEletronica:
                case TipoMovimentacao.CupomFiscalEletronico:
                    // The nested switch only sets the file type: Sefaz for NotaFiscalEletronica
                    // and NotaFiscalCTeEletronica, DanfeNfce for CupomFiscalEletronico. The
                    // cancelled branch below keys on that choice.
                    switch (dto.Tipo)
                    {
                        case TipoMovimentacao.NotaFiscalEletronica:
                        case TipoMovimentacao.NotaFiscalCTeEletronica:
                            tipo = TipoArquivoWhatsApp.Sefaz;
                            break;
                        case TipoMovimentacao.CupomFiscalEletronico:
                            tipo = TipoArquivoWhatsApp.DanfeNfce;
                            break;
                    }

                    // Via 1 goes to the reports in this case that take these parameters; the
                    // cancelled DanfeNfce path builds its own with Via 0.
                    var parametrosRelatorio = new Parametros
                    {
                        ListaDeParametros = new List<IParametro>
                    {
                        new Parametro { Tipo = typeof(int), Titulo = "Via", Valor = 1 }
                    }
                    };

                    if (dto.Situacao.Codigo.Equals((int)SituacoesMovimentacao.Cancelado))
                    {
                        if (tipo == TipoArquivoWhatsApp.DanfeNfce)
                        {
                            // The server fills the cancelled NFC-e XML into the configuration's
                            // movement and returns it. The first history entry with the Cancelado
                            // situation supplies the protocol and event date printed on the
                            // document.
                            var movimentacaoDto = _service.Canal<INotaFiscalConsumidorEletronicaModuleService, MovimentacaoDto>(x => x.PreencherXmlTextoAutorizadoNfceCanceladaCompactadoGZip(configuracaoMovimentacao.MovimentacaoDto));
                            var eventoCancelamento = movimentacaoDto.Historicos.FirstOrDefault(x => x.SituacaoMovimentacao.Codigo == (int)SituacoesMovimentacao.Cancelado);

                            var nfeProc = ObterNFe(movimentacaoDto);
                            // nNF is padded to eight digits, so note 123 gives "DANFe
                            // 00000123-CANCELADA.pdf".
                            nomeArquivo = $"DANFe {nfeProc.NFe.InfNFe.Ide.nNF:D8}-CANCELADA.pdf";
                            // ObterDanfeNfceCancelado returns an already processed XtraReport; it
                            // is cast to IRelatorio so the common export below can process it.
                            relatorio = (IRelatorio)ObterDanfeNfceCancelado(nfeProc, eventoCancelamento.ProtocoloAutorizacao, eventoCancelamento.DataHoraRegistroEvento);
                        }
                        else
                        {
                            // For the other cancelled types, the configuration Xml holds the
                            // cancellation event. The authorised NF-e is fetched separately
                            // through ObterDanfeParaImpressaoAsync, blocking on .Result.
                            var consultaSituacaoLoteNotaFiscalCancelamento = configuracaoMovimentacao.Xml.StringXmlToObject(typeof(ProcEventoNFe)).To<ProcEventoNFe>();
                            var nfeProc = _service.Canal<IMovimentacaoSaidaModuleService, Task<ImpressaoDFeDto>>(service => service.ObterDanfeParaImpressaoAsync(dto.Id)).Result.DFe.StringXmlToObject(typeof(NFeProc)).To<NFeProc>();
                            nomeArquivo = $"DANFe {nfeProc.NFe.InfNFe.Ide.nNF:D8}-CANCELADA.pdf";
                            relatorio = (IRelatorio)ObterComprovanteCancelamento(nfeProc, consultaSituacaoLoteNotaFiscalCancelamento, parametrosRelatorio);
                        }
                    }
                    else
                    {
                        // For authorised documents the configuration Xml is the processed NF-e
                        // itself.
                        var nfeProc = configuracaoMovimentacao.Xml.StringXmlToObject(typeof(NFeProc)).To<NFeProc>();
                        nomeArquivo = $"DANFe {nfeProc.NFe.InfNFe.Ide.nNF:D8}.pdf";

                        if (dto.Tipo == TipoMovimentacao.CupomFiscalEletronico)
                        {
                            // CupomFiscalEletronico layout: the A4 setting first, then Mm57 versus
                            // any other roll width, each with Via 1.
                            if (DadosSistema.ConfiguracaoDto.Saida.ImprimirDanfeNfceEmFolhaA4.Valor)
                            {
                                relatorio = new RelatorioDanfeNfceA4(nfeProc, DadosSistema.EmpresaLogada.Imagem, DadosSistema.ImprimirDadosDoEncerranteItemDanfeNfce) { Parametros = parametrosRelatorio };
                            }
                            else
                            {
                                if (DadosSistema.TamanhoBobina == TamanhoBobina.Mm57)
                                {
                                    relatorio = new RelatorioDanfeNfce56Mm57Mm58Mm(nfeProc, DadosSistema.ImprimirDetalheVendaNfce, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.EmpresaLogada.Imagem, DadosSistema.ImprimirDadosDoEncerranteItemDanfeNfce, DadosSistema.ImprimirItemResumidoDanfeNfce, DadosSistema.RollPaper) { Parametros = parametrosRelatorio };
                                }
                                else
                                {
                                    relatorio = new RelatorioDanfeNfce79Mm80Mm(nfeProc, DadosSistema.ImprimirDetalheVendaNfce, DadosSistema.ImprimirItemResumidoDanfeNfce, DadosSistema.ImprimirDanfeResumidoNfce, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.EmpresaLogada.Imagem, DadosSistema.ImprimirDadosDoEncerranteItemDanfeNfce, DadosSistema.RollPaper) { Parametros = parametrosRelatorio };
                                }
                            }

                        }
                        else
                        {
                            // For the other types, tpImp selects the layout: 1 portrait, 3
                            // simplified, 6 simplified type 2, and any other value landscape.
                            if (nfeProc.NFe.InfNFe.Ide.tpImp == 1)
                            {
                                relatorio = new RelatorioDanfeRetrato()
                                        .ComNfeProc(nfeProc)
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
                            else
                            {
                                if (nfeProc.NFe.InfNFe.Ide.tpImp == 3)
                                {
                                    // The margins here come from the client configuration's
                                    // non-fiscal printer rather than DadosSistema.
                                    relatorio = new RelatorioDanfeSimplificado()
                                        .ComNfeProc(nfeProc)
                                        .ComCasasDecimaisQuantidade(DadosSistema.ConfiguracaoDto.Geral.CasasDecimaisQuantidade.Valor)
                                        .ComMargemEsquerda(_configuracaoClientService.ObterConfiguracao().ImpressoraNaoFiscal.RetornarMargemEsquerda())
                                        .ComMargemSuperior(_configuracaoClientService.ObterConfiguracao().ImpressoraNaoFiscal.RetornarMargemSuperior())
                                        .ComSuprimirTotaisReformaTributariaDanfeNfe(DadosSistema.SuprimirTotaisReformaTributariaDanfeNfe);
                                }
                                else if (nfeProc.NFe.InfNFe.Ide.tpImp == 6)
                                {
                                    // Among the tpImp branches, only this layout receives
                                    // parametrosRelatorio.
                                    relatorio = new RelatorioDanfeSimplificadoTipo2(nfeProc, DadosSistema.ImprimirDanfeResumidoNfce, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.EmpresaLogada.Imagem)
                                    { Parametros = parametrosRelatorio };
                                }
                                else
                                {
                                    relatorio = new RelatorioDanfePaisagem()
                                        .ComNfeProc(nfeProc)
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
                            }
                        }
                    }
                    break;
                // The configuration Xml is projected into a cancellation or an authorised CFe DTO
                // depending on the situation. The roll width then picks the 56/57/58 mm or 79/80
                // mm extract.
                case TipoMovimentacao.CupomFiscalSatEletronico:
                    tipo = TipoArquivoWhatsApp.Extrato;
                    var parametros = new Parametros
                    {
                        ListaDeParametros = new List<IParametro>
                        {
                            new Parametro { Tipo = typeof(int), Titulo = "Via", Valor = 1 },
                        }
                    };

                    if (dto.Situacao.Codigo.Equals((int)SituacoesMovimentacao.Cancelado))
                    {
                        // The number is padded to eight digits, so 45 gives "Extrato Cancelamento
                        // CFe 00000045.pdf".
                        nomeArquivo = $"Extrato Cancelamento CFe {dto.Numero:D8}.pdf";
                        // The UF IBGE code falls back to 35 when the chain from the logged
                        // company's municipality to the code yields null.
                        relatorio = DadosSistema.TamanhoBobina != TamanhoBobina.Mm57 ?
                            ExtratoCfeSatCancelado79Mm80Mm.Criar()
                                .ComCFeCanc(CFeCancProjections.ProjectedAsCFeCancDto(configuracaoMovimentacao.Xml))
                                .ComMargemEsquerda(DadosSistema.MargemEsquerdaImpressoraNaoFiscal)
                                .ComEmpresaLogadaImagemComprimida(DadosSistema.EmpresaLogada.Imagem)
                                .ComCodigoIbgeUf(DadosSistema.EmpresaLogada.Municipio?.Uf?.CodigoIbge ?? 35)
                                .Build()
                            :
                            ExtratoCfeSatCancelado56Mm57Mm58Mm.Criar()
                                .ComCFeCanc(CFeCancProjections.ProjectedAsCFeCancDto(configuracaoMovimentacao.Xml))
                                .ComMargemEsquerda(DadosSistema.MargemEsquerdaImpressoraNaoFiscal)
                                .ComEmpresaLogadaImagemComprimida(DadosSistema.EmpresaLogada.Imagem)
                                .ComCodigoIbgeUf(DadosSistema.EmpresaLogada.Municipio?.Uf?.CodigoIbge ?? 35)
                                .Build();
                    }
                    else
                    {
                        nomeArquivo = $"Extrato CFe {dto.Numero:D8}.pdf";
                        // ComEmpresaSimplesNacional is true for any tax regime that is not
                        // RegimeNormal.
                        relatorio = DadosSistema.TamanhoBobina != TamanhoBobina.Mm57 ?
                            ExtratoCfeSatAutorizado79Mm80Mm.Criar()
                                .ComCFe(CFeProjections.ProjectedAsCFeDto(configuracaoMovimentacao.Xml))
                                .ComMargemEsquerda(DadosSistema.MargemEsquerdaImpressoraNaoFiscal)
                                .ComRollPaper(DadosSistema.RollPaper)
                                .ComEmpresaSimplesNacional(DadosSistema.EmpresaLogada.RegimeTributario.IsNot<RegimeNormal>())
                                .ComEmpresaLogadaImagemComprimida(DadosSistema.EmpresaLogada.Imagem)
                                .ComCodigoIbgeUf(DadosSistema.EmpresaLogada.Municipio?.Uf?.CodigoIbge ?? 35)
                                .Build()
                            :
                            ExtratoCfeSatAutorizado56Mm57Mm58Mm.Criar()
                                .ComCFe(CFeProjections.ProjectedAsCFeDto(configuracaoMovimentacao.Xml))
                                .ComMargemEsquerda(DadosSistema.MargemEsquerdaImpressoraNaoFiscal)
                                .ComRollPaper(DadosSistema.RollPaper)
                                .ComEmpresaSimplesNacional(DadosSistema.EmpresaLogada.RegimeTributario.IsNot<RegimeNormal>())
                                .ComEmpresaLogadaImagemComprimida(DadosSistema.EmpresaLogada.Imagem)
                                .ComCodigoIbgeUf(DadosSistema.EmpresaLogada.Municipio?.Uf?.CodigoIbge ?? 35)
                                .Build();
                    }
                    break;

                // No report is built for this type. The file name depends on the NFSe standard
                // (.html for IssnetOnline, .pdf otherwise) and on the situation, and the content
                // comes from impressoPdfBytes during the export step.
                case TipoMovimentacao.NotaFiscalServico:
                    tipo = TipoArquivoWhatsApp.Nfse;
                    var extensao = DadosSistema.ConfiguracaoServidorDto.NFe.PadraoNfse == PadraoNfse.IssnetOnline ? ".html" : ".pdf";
                    // Example: number 7, cancelled, under IssnetOnline gives "NFSe 00000007
                    // Cancelada.html".
                    nomeArquivo = dto.Situacao.Codigo.Equals((int)SituacoesMovimentacao.Cancelado) ?
                            $"NFSe {dto.Numero:D8} Cancelada{extensao}" :
                            $"NFSe {dto.Numero:D8}{extensao}";
                    relatorio = null;
                    break;

                // The sales record reads configuracaoMovimentacao.RegistroVendaImpresso and reuses
                // the NFC-e A4 setting: false picks a roll layout by width, true the A4 layout.
                case TipoMovimentacao.CupomFiscalEletronicoModelo1:
                    tipo = TipoArquivoWhatsApp.RegimeVenda;
                    nomeArquivo = $"Registro de venda {dto.Numero:D8}.pdf";
                    relatorio = !(DadosSistema.ConfiguracaoDto.Saida.ImprimirDanfeNfceEmFolhaA4.Valor)
                        ? DadosSistema.TamanhoBobina != TamanhoBobina.Mm57 ?
                            (IRelatorio)new RelatorioRegistroVenda79Mm80Mm(configuracaoMovimentacao.RegistroVendaImpresso, DadosSistema.ImprimirItemResumidoEm40Colunas, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper, DadosSistema.EmpresaLogada.Imagem) :
                            new RelatorioRegistroVenda56Mm57Mm58Mm(configuracaoMovimentacao.RegistroVendaImpresso, DadosSistema.ImprimirItemResumidoEm40Colunas, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper, DadosSistema.EmpresaLogada.Imagem)
                        : new RelatorioRegistroVendaA4(configuracaoMovimentacao.RegistroVendaImpresso, DadosSistema.EmpresaLogada.Imagem);
                    break;

                default:
                    // The message uses the type's own RetornarDescricao text.
                    throw new Exception($"{dto.Tipo.RetornarDescricao()} não possui impresso implementado!");
            }

            if (nomeArquivo == null) return null;

            var memoryStream = new MemoryStream();
            // Non-NFSe types export their report under the same six-character CpfCnpj password
            // rule as the auxiliary documents.
            if (dto.Tipo != TipoMovimentacao.NotaFiscalServico)
            {
                if (DadosSistema.ConfiguracaoDto.Geral.ProtegerPdfExportadoComSenha.Valor && HelperString.RemoveCaracteresAlfanumerico(dto.Pessoa.CpfCnpj).Length >= 6)
                {
                    relatorio?.Processar().ExportToPdf(memoryStream, new PdfExportOptions { PasswordSecurityOptions = { OpenPassword = HelperString.CopiarTexto(HelperString.RemoveCaracteresAlfanumerico(dto.Pessoa.CpfCnpj), 6) } });
                }
                else
                {
                    relatorio?.Processar().ExportToPdf(memoryStream);
                }
            }
            else
            {
                // NFSe bytes are copied as they are, or re-encrypted with iTextSharp when
                // protection applies. When impressoPdfBytes is null the stream stays empty and the
                // attachment gets an empty Base64 body.
                if (impressoPdfBytes.IsNotNull())
                {
                    if (DadosSistema.ConfiguracaoDto.Geral.ProtegerPdfExportadoComSenha.Valor && HelperString.RemoveCaracteresAlfanumerico(dto.Pessoa.CpfCnpj).Length >= 6)
                    {
                        using (MemoryStream outputMemoryStream = new MemoryStream())
                        {
                            // The strength flag true requests iTextSharp's 128-bit encryption; the
                            // same six-character value is both user and owner password, and only
                            // printing is permitted.
                            PdfEncryptor.Encrypt(new PdfReader(impressoPdfBytes), outputMemoryStream, true,
                                HelperString.CopiarTexto(HelperString.RemoveCaracteresAlfanumerico(dto.Pessoa.CpfCnpj), 6),
                                HelperString.CopiarTexto(HelperString.RemoveCaracteresAlfanumerico(dto.Pessoa.CpfCnpj), 6),
                                PdfWriter.ALLOW_PRINTING);

                            // The encrypted bytes are copied into memoryStream so the common
                            // packaging below reads them like any other export.
                            byte[] novoBuffer = outputMemoryStream.ToArray();

                            memoryStream.Write(novoBuffer, 0, novoBuffer.Length);
                        }
                    }
                    else
                    {
                        memoryStream.Write(impressoPdfBytes, 0, impressoPdfBytes.Length);
                    }
                }
            }

            return DadosArquivoFtp.Criar().ComArquivoEnvio(Objeto<ArquivoEnvio>.Criar.ComNomeArquivo(nomeArquivo).ComArquivoBase64(Convert.ToBase64String(memoryStream.GetBuffer()))).ComTipoArquivoWhatsApp(tipo).ComTipoArquivoCompartilhando(tipo.RetornarDescricao());
        }

        /// <summary>
        /// Returns null when the movement has no boleto, is cancelled, or the boleto service gives
        /// no file path. Otherwise it attaches the boleto PDF named by movement type and a
        /// nine-digit number. Example: NotaFiscalServico number 123 gives
        /// "Boletos_NFS000000123.pdf", and any other type "Boletos_NF000000123.pdf". With
        /// protection enabled, an AES-128 copy is written beside the original and attached instead.
        /// </summary>
        private DadosArquivoFtp RetornarArquivoEnvioPdfBoletos(ConfiguracaoWhatsAppMovimentacaoDto configuracaoMovimentacao)
        {
            if (!configuracaoMovimentacao.MovimentacaoDto.TemBoleto || configuracaoMovimentacao.MovimentacaoDto.Situacao.Codigo.Equals((int)SituacoesMovimentacao.Cancelado))
                return null;

            // ObterPdfBoletos returns a file path that is read from disk below; a blank path means
            // nothing to attach.
            var filePath = ImpressaoBoletoService.Init()
                .ComBoletoProxyService(_boletoProxyService)
                .ObterPdfBoletos(configuracaoMovimentacao.MovimentacaoDto);

            if (string.IsNullOrWhiteSpace(filePath))
                return null;

            // Read before the protection check; these bytes are attached when no password is
            // applied.
            var boleto = File.ReadAllBytes(filePath);
            var nomeArquivoSemExtensao = configuracaoMovimentacao.MovimentacaoDto.Tipo == TipoMovimentacao.NotaFiscalServico ? "Boletos_NFS" : "Boletos_NF";

            if (DadosSistema.ConfiguracaoDto.Geral.ProtegerPdfExportadoComSenha.Valor && HelperString.RemoveCaracteresAlfanumerico(configuracaoMovimentacao.MovimentacaoDto.Pessoa.CpfCnpj).Length >= 6)
            {
                var diretorioCompleto = Path.GetDirectoryName(filePath);
                var nomeArquivo = Path.GetFileNameWithoutExtension(filePath);
                // Example: "dir/boleto.pdf" becomes "dir/boleto_protegido.pdf"; FileMode.Create
                // overwrites an existing file with that name.
                var novoCaminho = Path.Combine(diretorioCompleto, $"{nomeArquivo}_protegido.pdf");

                // Both streams close at the end of the using blocks, which completes the encrypted
                // file before it is read back below.
                using (Stream entrada = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (Stream saida = new FileStream(novoCaminho, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    // The same six-character CpfCnpj value is both user and owner password, with
                    // AES-128 and copy and print permitted.
                    PdfEncryptor.Encrypt(
                        new PdfReader(entrada),
                        saida,
                        PdfWriter.ENCRYPTION_AES_128,
                        HelperString.CopiarTexto(HelperString.RemoveCaracteresAlfanumerico(configuracaoMovimentacao.MovimentacaoDto.Pessoa.CpfCnpj), 6),
                        HelperString.CopiarTexto(HelperString.RemoveCaracteresAlfanumerico(configuracaoMovimentacao.MovimentacaoDto.Pessoa.CpfCnpj), 6),
                        PdfWriter.ALLOW_COPY | PdfWriter.ALLOW_PRINTING
                    );
                }

                // The attachment name has no _protegido suffix; only the copy on disk does.
                return DadosArquivoFtp
                    .Criar().ComArquivoEnvio(Objeto<ArquivoEnvio>
                    .Criar.ComNomeArquivo($"{nomeArquivoSemExtensao}{configuracaoMovimentacao.MovimentacaoDto.Numero:000000000}.pdf")
                        .ComArquivoBase64(Convert.ToBase64String(File.ReadAllBytes(novoCaminho))))
                    .ComTipoArquivoWhatsApp(TipoArquivoWhatsApp.Boletos)
                    .ComTipoArquivoCompartilhando("Boleto");
            }

            // The unprotected path attaches the bytes read before the check.
            return DadosArquivoFtp
                .Criar().ComArquivoEnvio(Objeto<ArquivoEnvio>
                .Criar.ComNomeArquivo($"{nomeArquivoSemExtensao}{configuracaoMovimentacao.MovimentacaoDto.Numero:000000000}.pdf")
                    .ComArquivoBase64(Convert.ToBase64String(boleto)))
                .ComTipoArquivoWhatsApp(TipoArquivoWhatsApp.Boletos)
                .ComTipoArquivoCompartilhando("Boleto");

        }

        /// <summary>
        /// Shares a service invoice whose printed form the caller already produced as bytes. The
        /// message template is fixed to NotaFiscalServico, while the document branch still follows
        /// the selected movement's Tipo. Phone prompt, configuration fetch and error handling match
        /// the other entry points.
        /// </summary>
        public async Task CompartilharNotaFiscalServicoAsync(byte[] impresso, Action<string> callback, bool cancelado)
        {
            try
            {
                var telefone = RetornarNumeroWhatsAppDestinatario(_movimentacaoSelecionada);
                if (string.IsNullOrEmpty(telefone)) throw new Exception("Não será compartilhado. Telefone não informado.");

                var resultado = ObterConfiguracaoMovimentacaoSelecionada();

                await ExecutarCompartilhamentoWhatsAppDocumentoFiscalAsync(resultado, telefone, callback, TipoMovimentacao.NotaFiscalServico, cancelado, impresso);
            }
            catch (Exception ex)
            {
                LoaderProcessoService.EsconderLoader();
                HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Sends a given report as a product PDF without any movement, so it works on an instance
        /// from the parameterless Criar. There is no catch here: the loader is hidden in finally,
        /// and export exceptions reach the caller, while send faults are shown by the continuation.
        /// The message is the general MensagemWhatsApp text, and no password is applied.
        /// </summary>
        public async Task ExecutarCompartilhamentoWhatsAppProdutoAsync(XtraReport conteudo, string telefone, Action<string> callback, byte[] impresso = null)
        {
            LoaderProcessoService.MostrarLoader("Enviando arquivos...");

            try
            {
                var memoryStream = new MemoryStream();
                conteudo.ExportToPdf(memoryStream);

                // A blank Base64 string makes RetornarArquivoProdutoPdf return null and leaves the
                // file list empty.
                var dados = Convert.ToBase64String(memoryStream.GetBuffer());
                var arquivoEnvioPdf = RetornarArquivoProdutoPdf(dados);
                var arquivos = new List<DadosArquivoFtp>();
                if (arquivoEnvioPdf.IsNotNull())
                    arquivos.Add(arquivoEnvioPdf);

                await WhatsAppService.Criar().ComProxy(DadosSistema.ObterProxy())
                .ComTelefone(telefone)
                .ComArquivos(arquivos)
                .ComMensagemWhatsApp(DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp?.Valor)
                .ComEnderecoServidor(DadosSistema.EnderecoServidorWhatsApp)
                .ComCpfCnpjEmitente(DadosSistema.EmpresaLogada.CpfCnpj)
                .Compartilhar()
                .ContinueWith(task =>
                {
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                        return;
                    }

                    if (!string.IsNullOrEmpty(task.Result))
                        DialogoFactory.MostrarDialogoConfirma(task.Result);

                    // As in CompartilharArquivosAsync, the callback runs only when the send task
                    // did not fault.
                    callback.Invoke(telefone);
                });
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Every product file gets the fixed name "Produto_Compartilhado.pdf", the Produto file
        /// type and a fixed sharing label.
        /// </summary>
        private DadosArquivoFtp RetornarArquivoProdutoPdf(string conteudo)
        {
            if (string.IsNullOrWhiteSpace(conteudo)) return null;

            var nomeArquivo = $"Produto_Compartilhado";

            return DadosArquivoFtp.Criar().ComArquivoEnvio(Objeto<ArquivoEnvio>.Criar.ComNomeArquivo($"{nomeArquivo}.pdf").ComArquivoBase64(conteudo)).ComTipoArquivoWhatsApp(TipoArquivoWhatsApp.Produto).ComTipoArquivoCompartilhando("Produto compartilhado");
        }
    }
}
