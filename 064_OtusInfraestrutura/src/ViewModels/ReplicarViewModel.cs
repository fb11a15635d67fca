/*
 * Replicates one existing payable or receivable installment into a user-chosen number of new
 * installments, then saves them one by one through the module service channels. Changing
 * NumeroParcelas, IntervaloDias, FixarDiaVencimento or UtilizarDiaAcerto rebuilds the
 * NovasParcelas grid through GerarParcelas. Each row's due date is derived from the previous one
 * through a shared ref date, and its account and payment species start from the base installment.
 * ProjectedAsViewModel has to run first, because it loads the accounts and species the rows are
 * built from and resets every input. On save, receivables go through a boleto step that can print,
 * email or share the PDF by WhatsApp, with optional password protection. Payments are only added.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Boletos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Boleto;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Conta;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp.Classes;
using MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Mvvm.Configurations;
using Otus.Infraestrutura.Mvvm.View;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Icones;
using System.IO;
using iTextSharp.text.pdf;
using MelriRa.Infrastructure.Crosscutting.Boleto;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using MelriRa.Infrastructure.Crosscutting.Email;
using ParcelaReport = MelriRa.Infrastructure.Crosscutting.Report.Parcelas.Parcela;

namespace Otus.Infraestrutura.ViewModels
{
    /// <summary>
    /// Works on the Replicar model. The parameterless constructor leaves every service,
    /// _parcelaBase and GravarCommand unset, so only the null-guarded properties such as
    /// ValorParcelaBase work on an instance built that way.
    /// </summary>
    public class ReplicarViewModel : ViewModelBase<Replicar>
    {
        private readonly IWService _service;
        private readonly INotificacao _notificacao;
        private readonly IBoletoProxyService _boletoProxyService;

        /// <summary>
        /// Accounts loaded in ProjectedAsViewModel and handed to every generated row as its
        /// selectable list.
        /// </summary>
        private IEnumerable<ContaDto> _contas;
        private IEnumerable<EspeciePagamentoDto> _especies;
        /// <summary>
        /// Source installment. Its document, person, observation, account, species and (for
        /// receivables) issue date are copied into every replica, and its type decides whether
        /// receivables or payments are written.
        /// </summary>
        private readonly PagamentoRecebimentoDto _parcelaBase;
        /// <summary>
        /// Invoked in Gravar's finally block, so the view closes after a confirmed save whether it
        /// succeeded or failed.
        /// </summary>
        private readonly Action _fecharViewAction;

        public ReplicarViewModel()
            :base()
        {
        }

        public ReplicarViewModel(IWService service, INotificacao notificacao, IBoletoProxyService boletoProxyService, PagamentoRecebimentoDto parcela
            , Action fecharViewAction)
            : base()
        {
            _service = service;
            _notificacao = notificacao;
            _boletoProxyService = boletoProxyService;
            _parcelaBase = parcela;
            _fecharViewAction = fecharViewAction;
            // PodeGravar is the command's can-execute check, so the save button is enabled only
            // once at least one installment has been requested.
            GravarCommand = new AsyncCommand(Gravar, PodeGravar);
        }

        private bool PodeGravar()
        {
            return NumeroParcelas > 0;
        }

        private async Task Gravar()
        {
            // The prompt shows the number of generated rows, for example "Deseja replicar 3
            // parcelas?". Answering anything but Yes leaves the view open and writes nothing.
            if (DialogoFactory.MostrarDialogoSimNao("Deseja replicar {0} parcelas?".FormatarComStrings(NovasParcelas.Itens.Count)) == System.Windows.MessageBoxResult.Yes)
            {
                LoaderProcessoService.MostrarLoader("Gravando...");

                try
                {
                    // The runtime type of the base installment picks the path: a RecebimentoDto
                    // goes through the receivable path with boleto output, and anything else is
                    // saved as payments.
                    if (_parcelaBase.Is<RecebimentoDto>())
                        await GravarRecebimentos();
                    else
                        GravarPagamentos();

                    _notificacao.MostrarNotificacao("Processo concluído com sucesso.");
                }
                catch (Exception ex)
                {
                    // Installments are added one at a time, so when one fails, those added before
                    // it stay saved. Nothing here undoes them; the error is only shown.
                    DialogoFactory.MostrarDialogoConfirma(ex.Message);

                }
                finally
                {
                    // Runs on success and on failure, so the loader is always hidden and the view
                    // always closed once the user has confirmed.
                    LoaderProcessoService.EsconderLoader();
                    _fecharViewAction();
                }
            }
        }

        private async Task GravarRecebimentos()
        {
            // Collects every receivable whose boleto should be printed, emailed or shared after
            // saving.
            var listaBoletosAdicionados = new List<RecebimentoDto>();

            // The base installment joins the batch only if it is a boleto and still unpaid,
            // meaning DataQuitacao is still DateTime.MinValue. Its boleto then goes out in the
            // same file as the new ones.
            if ((_parcelaBase.To<RecebimentoDto>()?.IsBoleto ?? false) && _parcelaBase.DataQuitacao == DateTime.MinValue)
                listaBoletosAdicionados.Add(_parcelaBase.To<RecebimentoDto>());

            foreach (var parcela in NovasParcelas.Itens)
            {
                // Starts from the row's own DTO. The assignments below then overwrite the fields
                // shared by all replicas with values from the base installment or from this view
                // model.
                var novaParcela = parcela.ObterDto();
                novaParcela.Documento = _parcelaBase.Documento;
                // An empty description typed by the user falls back to the base installment's
                // description.
                novaParcela.Descricao = string.IsNullOrEmpty(Descricao) ? _parcelaBase.Descricao : Descricao;
                novaParcela.CentroCusto = CentroCusto;
                novaParcela.PlanoConta = PlanoConta;
                novaParcela.Pessoa = _parcelaBase.Pessoa;
                novaParcela.Observacao = _parcelaBase.Observacao;

                _parcelaBase.ToDo<RecebimentoDto>(recebimento => novaParcela.DataEmissao = recebimento.DataEmissao);

                RecebimentoDto novaParcelaAdicionada = null;
                // The call blocks on .Result, so rows are added strictly in grid order. The
                // returned DTO, not the one sent, is the one checked for IsBoleto.
                _service.Canal<IRecebimentoModuleService>(service => novaParcelaAdicionada = service.AdicionarAsync(novaParcela).Result);

                if (novaParcelaAdicionada.IsBoleto)
                    listaBoletosAdicionados.Add(novaParcelaAdicionada);
            }

            // When nothing is a boleto, no print/email/WhatsApp dialog is shown.
            if (!listaBoletosAdicionados.Any())
                return;

            // The switch maps the dialog result as follows: Yes prints, No emails, OK shares by
            // WhatsApp. Any other result ends without output.
            var result = DialogoFactory.MostrarDialogoImprimirEnviarEmail("Qual operação deseja realizar com os boletos?");
            switch (result)
            {
                case MessageBoxResult.Yes:
                    // The PDF is built only after the user picks an action, so each branch
                    // triggers its own creation call.
                    ImprimirBoleto(await ObterArquivoBoleto(listaBoletosAdicionados));
                    break;
                case MessageBoxResult.No:
                    EnviarBoleto(await ObterArquivoBoleto(listaBoletosAdicionados), listaBoletosAdicionados);
                    break;
                case MessageBoxResult.OK:
                    CompartilharBoletoWhatsApp(await ObterArquivoBoleto(listaBoletosAdicionados));
                    break;
            }
        }

        #region Métodos de Impressão e Envio

        /// <summary>
        /// Opens the PDF with the shell's default handler. Failures are shown here and not
        /// rethrown, so Gravar still reports success.
        /// </summary>
        private void ImprimirBoleto(string arquivo)
        {
            try
            {
                Process.Start(arquivo);
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
        }

        /// <summary>
        /// Chooses how the PDF is produced. If every receivable's agency boleto transmission type
        /// is described as "DePagar", the boletos are created remotely through
        /// IDePagarModuleService. A mixed list builds a local PDF from boleto proxies. An empty
        /// list would satisfy All, but callers return earlier when the list is empty.
        /// </summary>
        private async Task<string> ObterArquivoBoleto(IEnumerable<RecebimentoDto> listaNovasParcelasAdicionadas)
        {
            if (listaNovasParcelasAdicionadas.All(x => x.Conta.Agencia.Boleto.TipoTransmissao.Descricao.Equals("DePagar")))
            {
                var response = await DadosSistema.GetService().Canal<IDePagarModuleService, Task<ArquivoBoletoDto>>(service => service.CriarBoleto(listaNovasParcelasAdicionadas.Select(x => x)));
                // The credit balance is read after creation. With a configured minimum of 10 and
                // 10 credits left, the warning appears, because the test is less-than-or-equal.
                // The warning does not stop the file from being returned.
                var creditos = await DadosSistema.GetService().Canal<IDePagarModuleService, Task<CreditosResponse>>(service => service.ObterCreditosDePagar());
                if (creditos.creditos <= DadosSistema.ConfiguracaoDto.Geral.QuantidadeMinimaCreditoDePagar.Valor)
                {
                    DialogoFactory.MostrarDialogoConfirma("Atenção! Restam {0} créditos para emissão de boletos na plataforma DePagar. Verifique o saldo.".FormatarComStrings(creditos.creditos));
                }

                // Saves the remote response as a local file and returns its path, which the print,
                // email and WhatsApp paths all expect.
                return BoletoDePagarService.GerarArquivoLocal(response);
            }
            else
            {
                // Every receivable is turned into a boleto proxy, and all proxies are merged into
                // a single PDF whose path is returned.
                return BoletoService.ObterArquivoPdf(listaNovasParcelasAdicionadas.Select(x => _boletoProxyService.RetornarBoletoProxy(x)).ToList());
            }
        }

        /// <summary>
        /// Declared async void, so GravarRecebimentos cannot await it. Its own try/catch is the
        /// only place where send errors, including the user's cancellations, are reported.
        /// </summary>
        private async void EnviarBoleto(string arquivo, IEnumerable<RecebimentoDto> listaNovasParcelasAdicionadas)
        {
            try
            {
                // Registers a factory fully configured by ObterEnvioEmailService as the current
                // one, then creates a sender from EmailServiceFactory and sends.
                MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail.EmailServiceFactory.SetCurrent(ObterEnvioEmailService(arquivo, listaNovasParcelasAdicionadas));
                await EmailServiceFactory.Create().Enviar();

                DialogoFactory.MostrarDialogoConfirma("E-mail enviado com sucesso!");
            }
            catch (Exception ex)
            {
                // The "O e-mail não será enviado" exceptions thrown when the user cancels or
                // clears the recipient also end up here and are displayed.
                HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Builds the complete SMTP sender in this order: email configuration, recipient,
        /// attachment (optionally encrypted), template body, optional edit dialog, then server
        /// settings and attachments.
        /// </summary>
        private EnvioEmailServiceFactory ObterEnvioEmailService(string boleto, IEnumerable<RecebimentoDto> listaNovasParcelasAdicionadas)
        {
            var configuracaoEmail = ObterConfiguracoesEmail();
            // The sending account receives a blind copy only when EnviarCopiaRemetente is set.
            // Otherwise an empty address is passed.
            var copiaOculta = configuracaoEmail.EnviarCopiaRemetente ? configuracaoEmail.UsuarioEmail : string.Empty;
            // The recipient is the first receivable's person. The list holds the base installment
            // and its replicas, which all carry the base person.
            var destinatario = listaNovasParcelasAdicionadas.FirstOrDefault().Pessoa;

            // For document 123 with orders 1 and 2 the name is "Boleto_123-1_123-2 <guid>.pdf".
            // The GUID keeps repeated sends from producing identical names.
            var nomeArquivoBoleto = string.Format("Boleto_{0} {1}.pdf", string.Join("_", listaNovasParcelasAdicionadas.Select(x => string.Format("{0}-{1}", x.Documento, x.Ordem))), Guid.NewGuid());
            // The default recipient is the person's main billing address, EmailCobrancaPrincipal,
            // which the dialog below can still change.
            var emailDestinatario = destinatario.EmailCobrancaPrincipal.Endereco;
            var anexos = new Lista<AnexoEmail>();
            if (!boleto.IsNullOrEmpty() && !nomeArquivoBoleto.IsNullOrEmpty())
            {
                // Encrypts only when the setting is on and the document, after
                // RemoveCaracteresAlfanumerico, has at least 6 characters. Its first 6 become both
                // the user and owner password, and printing and copying stay allowed.
                if (DadosSistema.ConfiguracaoDto.Geral.ProtegerPdfExportadoComSenha.Valor && destinatario.CpfCnpj.RemoveCaracteresAlfanumerico().Length >= 6)
                {
                    var caminho = Path.GetDirectoryName(boleto);
                    var nomeArquivo = Path.GetFileNameWithoutExtension(boleto);
                    // The protected copy sits beside the original, for example boleto.pdf becomes
                    // boleto_protegido.pdf in the same folder.
                    var caminhoProtegidoBoleto = Path.Combine(caminho, "{0}_protegido.pdf".FormatarComStrings(nomeArquivo));

                    // The source is opened read-only with shared reads. The target is created or
                    // overwritten with no sharing while the encryptor writes it.
                    using (Stream stream = new FileStream(boleto, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        using (Stream stream2 = new FileStream(caminhoProtegidoBoleto, FileMode.Create, FileAccess.Write, FileShare.None))
                        {
                            PdfEncryptor.Encrypt(new PdfReader(stream), stream2, PdfWriter.ENCRYPTION_AES_128,
                                                         destinatario.CpfCnpj.RemoveCaracteresAlfanumerico().CopiarTexto(6), destinatario.CpfCnpj.RemoveCaracteresAlfanumerico().CopiarTexto(6), PdfWriter.AllowPrinting | PdfWriter.AllowCopy);
                        }
                    }
                    // The protected copy is attached, but under the same friendly name the
                    // unprotected file would have used.
                    anexos.Adicionar(new AnexoEmail(caminhoProtegidoBoleto, nomeArquivoBoleto));
                }
                else
                {
                    anexos.Adicionar(new AnexoEmail(boleto, nomeArquivoBoleto));
                }
            }
            // Must run before the Email is built, because it rewrites
            // configuracaoEmail.ModeloEmail.Corpo in place and ComCorpo reads that text.
            PreencherCorpoEmail(configuracaoEmail, listaNovasParcelasAdicionadas);

            var novoEmail = new Email()
                .ComAssunto(configuracaoEmail.ModeloEmail.Assunto)
                .ComCorpo(configuracaoEmail.ModeloEmail.Corpo)
                .ComEmailResposta(configuracaoEmail.ModeloEmail.EmailParaResposta)
                .ComEmailDestinatario(emailDestinatario)
                .ComAnexos(anexos);

            // The user sees the dialog when automatic sending is off or when the person's
            // EmailPrincipal is empty. The dialog can edit emailDestinatario through ref and the
            // email itself, and either a non-OK answer or an empty recipient aborts by throwing.
            if (!configuracaoEmail.EnviarEmailAutomaticamente || destinatario.EmailPrincipal.Endereco.IsEmpty())
            {
                if (DialogoFactory.MostrarDialogoEmail(ref emailDestinatario, novoEmail, new EnviarEmail()) != MessageBoxResult.OK)
                {
                    throw new Exception("O e-mail não será enviado.");
                }
                else if (novoEmail.EmailDestinatario.IsNullOrEmpty())
                {
                    throw new Exception("O e-mail não será enviado. Destinatário não informado.");
                }
            }

            // Rebuilds the message from the possibly edited draft and recipient, dropping null
            // attachments.
            var mail = new Email()
                .ComEmailDestinatario(emailDestinatario)
                .ComAssunto(novoEmail.Assunto)
                .ComCorpo(novoEmail.Corpo)
                .ComEmailResposta(novoEmail.EmailResposta)
                .ComAnexos(novoEmail.Anexos.Itens.Where(x => x.IsNotNull()));

            // The logged company's name is the display name for the sender, the reply-to and the
            // blind copy. The recipient address is passed as both address and name.
            var envioEmailServiceFactory = new EnvioEmailServiceFactory()
                   .SetarServidorSmtp(configuracaoEmail.ServidorSmtp)
                   .SetarAssunto(mail.Assunto)
                   .SetarEmailCopiaOculta(copiaOculta, DadosSistema.EmpresaLogada.Nome)
                   .SetarEmailRemetenteParaResposta(mail.EmailResposta, DadosSistema.EmpresaLogada.Nome)
                   .SetarEmailRemetente(configuracaoEmail.UsuarioEmail, DadosSistema.EmpresaLogada.Nome)
                   .AdicionarDestinatarios(mail.EmailDestinatario, mail.EmailDestinatario)
                   .SetarMensagem(mail.Corpo)
                   .SetarPorta(configuracaoEmail.PortaEmail)
                   .SetarSenha(configuracaoEmail.SenhaEmail)
                   .SetarUsaSsl(configuracaoEmail.UsaSsl)
                   .SetarIgnorarCertificadoInvalido(configuracaoEmail.IgnorarCertificadoInvalido);

            // Attachments are added one by one after the rest of the configuration, skipping nulls
            // again.
            foreach (var anexoEmail in mail.Anexos.Itens.Where(x => x.IsNotNull()))
                envioEmailServiceFactory.AdicionarAnexo(anexoEmail.CaminhoArquivo, anexoEmail.NomeArquivo);

            return envioEmailServiceFactory;
        }

        private ConfiguracaoEmailDto ObterConfiguracoesEmail()
        {
            // Blocks until the boleto email configuration arrives, so the caller gets a ready DTO.
            return _service.Canal<IConfiguracaoModuleService, Task<ConfiguracaoEmailDto>>(x => x.ObterConfiguracaoEmailBoletoAsync()).Result;
        }

        /// <summary>
        /// Renders a parcel report to HTML and substitutes the template tags, so the email body
        /// carries the boleto table inline.
        /// </summary>
        private void PreencherCorpoEmail(ConfiguracaoEmailDto configuracaoEmail, IEnumerable<RecebimentoDto> listaNovasParcelasAdicionadas)
        {
            var ms = new MemoryStream();
            try
            {
                var dadosParcelaReport = ObterDadosParcelaReport(listaNovasParcelasAdicionadas);
                ParcelaReport.Criar()
                             .ComDadosParcelas(dadosParcelaReport)
                             .Build()
                             .ExportToHtml(ms);

                // The export leaves the stream positioned at its end, so it is rewound before the
                // HTML is read back.
                ms.Seek(0, SeekOrigin.Begin);
                var stringBoleto = new StreamReader(ms).ReadToEnd();

                // The Destinatario tag becomes the first receivable's person name, and the Boleto
                // tag becomes the rendered HTML report.
                configuracaoEmail.ModeloEmail.Corpo = configuracaoEmail.ModeloEmail.Corpo
                    .Replace(TagEmailModeloFinanceiro.Destinatario.RetornarDescricao(), listaNovasParcelasAdicionadas.FirstOrDefault().Pessoa.Nome)
                    .Replace(TagEmailModeloFinanceiro.Boleto.RetornarDescricao(), stringBoleto);

            }
            finally
            {
                // Closing in finally releases the stream even when building or exporting the
                // report throws.
                ms.Close();
            }
        }

        /// <summary>
        /// Only boleto receivables are listed. The report's issue date comes from DataInclusao, not
        /// DataEmissao.
        /// </summary>
        private static IEnumerable<DadosParcelaReport> ObterDadosParcelaReport(IEnumerable<RecebimentoDto> recebimentos)
        {
            return recebimentos.Where(x => x.IsBoleto).Select(parcela =>
                     DadosParcelaReport.Criar()
                         .ComValor(parcela.Valor)
                         .ComDataEmissao(parcela.DataInclusao)
                         .ComDataVencimento(parcela.DataVencimento)
                         .ComDocumento(parcela.Documento)
                         .ComJuro(parcela.Juro)
                         .ComMulta(parcela.Multa)
                         .ComOrdem(parcela.Ordem.ToString())
                         .ComValorTotal(parcela.ValorTotal)
                         .ComValorQuitacao(parcela.ValorQuitacao)
                         .ComPessoaToText(parcela.Pessoa.NomeDocumentoToText));
        }

        /// <summary>
        /// Runs the sharing work on a pool thread via StartNew, and the continuation displays any
        /// fault of the started task. The phone and the CPF/CNPJ used for protection come from the
        /// base installment's person, the same person as every replica.
        /// </summary>
        public void CompartilharBoletoWhatsApp(string caminhoArquivoBoleto)
        {
            Task
                .Factory
                .StartNew(async () =>
                {
                    var telefone = RetornarNumeroWhatsAppDestinatario(_parcelaBase.Pessoa);
                    // No number, or a cancelled number dialog, ends sharing silently.
                    if (string.IsNullOrEmpty(telefone)) return;

                    #region Proteger Boleto PDF

                    DadosArquivoFtp arquivoBoleto;
                    // Uses the same rule as the email path: protect only when the setting is on
                    // and at least 6 characters remain, using the first 6 as both passwords.
                    if (DadosSistema.ConfiguracaoDto.Geral.ProtegerPdfExportadoComSenha.Valor && _parcelaBase.Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().Length >= 6)
                    {
                        var caminho = Path.GetDirectoryName(caminhoArquivoBoleto);
                        var nomeArquivo = Path.GetFileNameWithoutExtension(caminhoArquivoBoleto);
                        var caminhoProtegidoBoleto = Path.Combine(caminho, "{0}_protegido.pdf".FormatarComStrings(nomeArquivo));

                        using (Stream stream = new FileStream(caminhoArquivoBoleto, FileMode.Open, FileAccess.Read, FileShare.Read))
                        {
                            using (Stream stream2 = new FileStream(caminhoProtegidoBoleto, FileMode.Create, FileAccess.Write, FileShare.None))
                            {
                                PdfEncryptor.Encrypt(new PdfReader(stream), stream2, PdfWriter.ENCRYPTION_AES_128,
                                                             _parcelaBase.Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().CopiarTexto(6),
                                                             _parcelaBase.Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().CopiarTexto(6),
                                                             PdfWriter.AllowPrinting | PdfWriter.AllowCopy);
                            }
                        }

                        // The PDF bytes are sent as base64 under a new random "Boleto_<guid>.pdf"
                        // name, tagged as an additional file of kind "Boleto".
                        arquivoBoleto = DadosArquivoFtp.Criar().ComArquivoEnvio(Objeto<ArquivoEnvio>.Criar.ComNomeArquivo("Boleto_" + Guid.NewGuid() + ".pdf").ComArquivoBase64(Convert.ToBase64String(File.ReadAllBytes(caminhoProtegidoBoleto))))
                                           .ComTipoArquivoWhatsApp(TipoArquivoWhatsApp.TipoArquivoAdicional)
                                           .ComTipoArquivoCompartilhando("Boleto");
                    }
                    else
                    {
                        arquivoBoleto = DadosArquivoFtp.Criar().ComArquivoEnvio(Objeto<ArquivoEnvio>.Criar.ComNomeArquivo("Boleto_" + Guid.NewGuid() + ".pdf").ComArquivoBase64(Convert.ToBase64String(File.ReadAllBytes(caminhoArquivoBoleto))))
                                           .ComTipoArquivoWhatsApp(TipoArquivoWhatsApp.TipoArquivoAdicional)
                                           .ComTipoArquivoCompartilhando("Boleto");
                    }

                    #endregion

                    var arquivos = new List<DadosArquivoFtp>();
                    if (arquivoBoleto.IsNotNull())
                        arquivos.Add(arquivoBoleto);

                    await CompartilharArquivosAsync(arquivos, telefone);
                })
                .ContinueWith(task =>
                {
                    if (task.IsFaulted)
                        HelperException.ShowLastException(task.Exception);
                });   
        }

        /// <summary>
        /// Reloads the person by id before building the phone candidates: the WhatsApp phone when
        /// it has a number, then every cell phone, and the main phone only when both are missing.
        /// Two or more candidates produce a pick list, which returns null on cancel. Otherwise the
        /// single number prefills a text prompt.
        /// </summary>
        private string RetornarNumeroWhatsAppDestinatario(PessoaDto dto)
        {
            var pessoa = DadosSistema.GetService().Canal<IPessoaModuleService, PessoaDto>(service => service.ObterPessoaPorId(dto.Id));
            var telefones = new List<TelefoneDto>();
            if (!string.IsNullOrEmpty(pessoa.TelefoneWhatsApp.Numero))
                telefones.Add(pessoa.TelefoneWhatsApp);

            telefones.AddRange(pessoa.Celulares);

            if (!telefones.Any())
                telefones.Add(pessoa.TelefonePrincipal);

            // The pick list returns the chosen phone's number, or null when nothing is chosen.
            if (telefones.Count > 1)
                return DialogoFactory.MostrarDialogoComboBox("Informe o celular com DDD e número.", "WhatsApp", telefones)?.Numero;

            var numero = string.Empty;
            if (telefones.Count == 1)
                numero = telefones.FirstOrDefault().Numero;

            // The user can edit or type the number. Any answer other than OK returns null, which
            // the caller treats as "do not share".
            var result = DialogoFactory.MostrarDialogoEntradaString(ref numero, "WhatsApp", "Informe o celular com DDD e número.");
            if (result != MessageBoxResult.OK)
            {
                return null;
            }

            return numero;
        }

        /// <summary>
        /// Sends the files with a message text and reports the outcome in a dialog.
        /// </summary>
        private async Task CompartilharArquivosAsync(IEnumerable<DadosArquivoFtp> arquivos, string telefone)
        {
            // Without a configured template reference, the general WhatsApp message from the
            // auxiliary configuration is used. Otherwise the template with that reference is
            // fetched synchronously and its Mensagem is used.
            var ReferenciaMensagem = DadosSistema.ConfiguracaoDto.Financeiro.ModeloMensagemBoleto.Referencia.IsNullOrEmpty() ? DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp.Valor : DadosSistema.GetService().Canal<IMensagemWhatsappModeloModuleService, Task<MensagemWhatsappModeloDto>>(service => service.ObterPorReferencia(DadosSistema.ConfiguracaoDto?.Financeiro?.ModeloMensagemBoleto?.Referencia)).Result.Mensagem;
            await WhatsAppService
               .Criar()
               .ComProxy(DadosSistema.ObterProxy())
               .ComTelefone(telefone)
               .ComArquivos(arquivos)
               .ComMensagemWhatsApp(ReferenciaMensagem)
               .ComEnderecoServidor(DadosSistema.EnderecoServidorWhatsApp)
               .ComCpfCnpjEmitente(DadosSistema.EmpresaLogada.CpfCnpj)
               .Compartilhar()
               .ContinueWith(task =>
               {
                   // A faulted share shows the exception and skips the other two dialogs.
                   if (task.IsFaulted)
                   {
                       HelperException.ShowLastException(task.Exception);
                       return;
                   }
                   // A non-empty result string is treated as a message from the service and shown
                   // as it came. Only an empty result counts as success.
                   if (!string.IsNullOrEmpty(task.Result))
                   {
                       DialogoFactory.MostrarDialogoConfirma(task.Result);
                       return;
                   }

                   // The success dialog names the phone the files went to.
                   DialogoFactory.MostrarDialogoConfirma("Compartilhado com sucesso com: {0}".FormatarComStrings(telefone));
               });
        }

        #endregion        

        /// <summary>
        /// Same field copying as the receivable path, followed by a blocking add for each row in
        /// grid order. Payments get no boleto follow-up.
        /// </summary>
        private void GravarPagamentos()
        {
            foreach (var parcela in NovasParcelas.Itens)
            {
                var novaParcela = parcela.ObterPagamentoDto();

                novaParcela.Documento = _parcelaBase.Documento;
                novaParcela.Descricao = string.IsNullOrEmpty(Descricao) ? _parcelaBase.Descricao : Descricao;
                novaParcela.CentroCusto = CentroCusto;
                novaParcela.PlanoConta = PlanoConta;
                novaParcela.Pessoa = _parcelaBase.Pessoa;
                novaParcela.Observacao = _parcelaBase.Observacao;
                _parcelaBase.ToDo<PagamentoDto>(pagamento => novaParcela.DataEmissao = pagamento.DataEmissao);

                PagamentoDto novaParcelaAdicionada = null;
                _service.Canal<IPagamentoModuleService>(service => novaParcelaAdicionada = service.AdicionarAsync(novaParcela).Result);
            }
        }

        /// <summary>
        /// Resets the screen from the base installment: cost center, chart account, due date of
        /// now, zero installments and an empty list. It also loads accounts and species before any
        /// row can be generated. IntervaloDias = 30 comes last and triggers a regeneration, which
        /// with zero installments leaves the list empty.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            CentroCusto = _parcelaBase.CentroCusto;
            PlanoConta = _parcelaBase.PlanoConta;
            NovoVencimento = DateTime.Now;
            NumeroParcelas = 0;
            NovasParcelas = new Lista<Parcela>();
            _contas = _service.Canal<IContaModuleService, IEnumerable<ContaDto>>(service => service.ObterContas());
            // Payment species come from the value-object repository and are mapped to DTOs
            // carrying only code and description. A null source yields an empty list.
            _especies = ValueObjectService<EspeciePagamento, EspeciePagamentoValueObjectRepository>.ValueObjectRepository.Dados.Select(item => new EspeciePagamentoDto() {Codigo = item.Codigo, Descricao = item.Descricao}).ToListEmptyWhenNull<EspeciePagamentoDto>();
            Descricao = _parcelaBase.Descricao;
            IntervaloDias = 30;
        }

        #region Properties Parcela Pai

        public decimal ValorParcelaBase
        {
            // Falls back to 0 when there is no base installment. Every generated row takes this
            // value.
            get { return _parcelaBase?.Valor ?? 0; }
        }
        public DateTime VencimentoParcelaBase
        {
            get { return _parcelaBase?.DataVencimento ?? (DateTime.Now); }
        }
        public string NomePessoaParcelaBase
        {
            get { return _parcelaBase?.Pessoa.Nome ?? (string.Empty); }
        }
        #endregion

        public int DiaAcertoPessoaParcelaBase
        {
            // 0 means the person has no settlement day. RetornarDataVencimento uses the same test.
            get { return _parcelaBase?.Pessoa?.DiaAcerto ?? 0; }
        }

        public Visibility UtilizarDiaAcertoVisivel
        {
            // The settlement-day option is shown only when the person has a day greater than zero.
            get { return (_parcelaBase?.Pessoa?.DiaAcerto ?? 0) > 0 ? Visibility.Visible : Visibility.Collapsed; }
        }
        public bool UtilizarDiaAcerto
        {
            get { return GetProperty(() => UtilizarDiaAcerto); }
            // Toggling regenerates all rows. GerarParcelas also raises FixarDiaVencimentoVisivel,
            // since that visibility depends on this flag.
            set { SetProperty(() => UtilizarDiaAcerto, value, GerarParcelas); }
        }

        public Visibility FixarDiaVencimentoVisivel
        {
            // The fixed-day option is hidden while settlement-day dates are in use.
            get { return !UtilizarDiaAcerto ? Visibility.Visible : Visibility.Collapsed; }
        }
        public bool FixarDiaVencimento
        {
            get { return GetProperty(() => FixarDiaVencimento); }
            // When set, each following due date moves by one calendar month instead of by
            // IntervaloDias.
            set { SetProperty(() => FixarDiaVencimento, value, GerarParcelas); }
        }

        public int IntervaloDias
        {
            get { return GetProperty(() => IntervaloDias); }
            set { SetProperty(() => IntervaloDias, value, GerarParcelas); }
        }

        #region Commands Selecinar Cadastros
        /// <summary>
        /// A new parameter is built on every read. It opens the "CentroCustoListaView" selection
        /// and assigns the chosen item to CentroCusto.
        /// </summary>
        public SelecaoCommandParameter<CentroCustoDto> CentroCustoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<CentroCustoDto>("CentroCustoListaView",
                    loginVendedor =>
                    {
                        CentroCusto = loginVendedor;
                    },
                        true);
            }
        }

        public SelecaoCommandParameter<PlanoContaDto> PlanoContaCommandParameter
        {
            get
            {
                // Opens the "PlanoContaListaView" selection and assigns the chosen item to
                // PlanoConta.
                return new SelecaoCommandParameter<PlanoContaDto>("PlanoContaListaView",
                    loginVendedor =>
                    {
                        PlanoConta = loginVendedor;
                    },
                        true);
            }
        }

        #endregion

        #region PropriedadesParcelas

        public CentroCustoDto CentroCusto
        {
            get { return GetProperty(() => CentroCusto); }
            set
            {
                SetProperty(() => CentroCusto, value);
                // The display string is derived, so it has to be raised by hand for bound text and
                // its Required check to refresh.
                RaisePropertyChanged(() => CodigoDescricaoCentroCusto);
            }
        }

        /// <summary>
        /// Stays empty when no cost center is set or the null object CentroCustoDtoNull is set,
        /// which makes the Required rule report the field as missing.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Centro de custo' é obrigatório.")]
        public string CodigoDescricaoCentroCusto
        {
            get
            {
                // With CodigoUnico 12 and Descricao "Vendas" this yields "12 - Vendas".
                if (!CentroCusto.Is<CentroCustoDtoNull>() && CentroCusto.IsNotNull())
                    return string.Format("{0} - {1}", CentroCusto.CodigoUnico, CentroCusto.Descricao);

                return string.Empty;
            }
        }

        public PlanoContaDto PlanoConta
        {
            get { return GetProperty(() => PlanoConta); }
            set
            {
                SetProperty(() => PlanoConta, value);
                // Refreshes the derived display text, as the cost center setter does.
                RaisePropertyChanged(() => CodigoDescricaoPlanoConta);
            }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Plano de conta' é obrigatório.")]
        public string CodigoDescricaoPlanoConta
        {
            get
            {
                // Same rule as the cost center: a null value or a PlanoContaDtoNull shows as empty
                // and fails Required.
                if (!PlanoConta.Is<PlanoContaDtoNull>() && PlanoConta.IsNotNull())
                    return string.Format("{0} - {1}", PlanoConta.CodigoUnico, PlanoConta.Descricao);

                return string.Empty;
            }
        }

        public DateTime NovoVencimento
        {
            get { return GetProperty(() => NovoVencimento); }
            // No regeneration callback: a changed first due date takes effect only at the next
            // change of count, interval or option.
            set { SetProperty(() => NovoVencimento, value); }
        }

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            // No callback either. It is read only when saving, and an empty value falls back to
            // the base description.
            set { SetProperty(() => Descricao, value); }
        }

        public int NumeroParcelas
        {
            get { return GetProperty(() => NumeroParcelas); }
            // Every change of count rebuilds the whole grid.
            set { SetProperty(() => NumeroParcelas, value, GerarParcelas); }
        }

        /// <summary>
        /// Rebuilds every row from scratch, so edits made to existing rows are lost. One local date
        /// passed by ref is advanced by each CriarParcela call. It runs from property setters, so
        /// errors are shown instead of thrown.
        /// </summary>
        public void GerarParcelas()
        {
            try
            {
                RaisePropertyChanged(() => FixarDiaVencimentoVisivel);
                
                NovasParcelas.Limpar();

                var vencimento = NovoVencimento;
                var parcelas = new List<Parcela>();
                // One reference sequence is generated per rebuild. Row n takes element n-1, so
                // rows 1..NumeroParcelas use elements 0..NumeroParcelas-1.
                var referencMovimentacao = Referencia.GerarSequencia(NumeroParcelas).ToArray();
                for (int ordemParcela = 1; ordemParcela <= NumeroParcelas; ordemParcela++)
                {
                    parcelas.Add(CriarParcela(ref vencimento, ordemParcela, referencMovimentacao[ordemParcela - 1]));
                }
               
                NovasParcelas.Adicionar(parcelas);
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
        }

        /// <summary>
        /// Each row gets the shared account and species lists preselected on the base installment's
        /// account and species. Subscribing to ParcelaPosicionadaEvent lets a change in one row
        /// propagate to the rows after it.
        /// </summary>
        private Parcela CriarParcela(ref DateTime vencimento, int ordemParcela, long referencia)
        {
            var novaParcela = new Parcela(_contas, _especies)
            {
                Ordem = ordemParcela,
                Vencimento = RetornarDataVencimento(ref vencimento, ordemParcela),
                Valor = ValorParcelaBase,
                Referencia = referencia
            };
            novaParcela.Contas.Posicionar(x => x.Id.Equals(_parcelaBase.Conta.Id));
            novaParcela.Especies.Posicionar(x => x.Codigo.Equals(_parcelaBase.EspeciePagamento.Codigo));
            novaParcela.ParcelaPosicionadaEvent += ParcelaOnParcelaPosicionadaEvent;
            return novaParcela;
        }

        [Valid]
        public Lista<Parcela> NovasParcelas
        {
            get { return GetProperty(() => NovasParcelas); }
            set { SetProperty(() => NovasParcelas, value); }
        }

        /// <summary>
        /// When a row's account or species changes, every row with a higher Ordem copies both
        /// selections. With 4 rows, changing row 2 updates rows 3 and 4 and leaves row 1 as it was.
        /// </summary>
        private void ParcelaOnParcelaPosicionadaEvent(object sender, EventArgs eventArgs)
        {
            var parcelaAlterada = sender as Parcela;
            foreach (var parcela in NovasParcelas.Itens.Where(a => a.Ordem > parcelaAlterada?.Ordem).ToListEmptyWhenNull())
            {
                parcela.Especies.ItemSelecionado = parcelaAlterada?.Especies.ItemSelecionado;
                parcela.Contas.ItemSelecionado = parcelaAlterada?.Contas.ItemSelecionado;
            }
        }

        /// <summary>
        /// Row 1 returns the starting date as it is, with no weekend adjustment. Each later row
        /// first advances the shared date by one month (FixarDiaVencimento) or by IntervaloDias.
        /// With an interval of 30 starting on day 10 of a 31-day month, row 2 falls on day 9 of the
        /// next month.
        /// </summary>
        private DateTime RetornarDataVencimento(ref DateTime vencimento, int ordemParcela)
        {
            if (ordemParcela == 1)
                return vencimento;

            var ultimaData = vencimento;

            // AddMonths clamps to month length. Day 31 becomes the last day of a 28-day month, and
            // because the ref date keeps that clamped day, later months stay on day 28.
            vencimento = FixarDiaVencimento ? vencimento.AddMonths(1) : vencimento.AddDays(IntervaloDias);

            // The settlement day applies only when the person has one and the user ticked
            // UtilizarDiaAcerto. Otherwise the advanced date is used.
            if (_parcelaBase.Pessoa.DiaAcerto == 0 || !UtilizarDiaAcerto)
            {
                if (!DadosSistema.ConfiguracaoDto.Financeiro.EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento.Valor) return vencimento;
                // The business-day shift changes only the returned value. The ref date is not
                // updated, so the next row still counts from the unshifted date.
                return HelperDateTime.ObterDataEmDiaUtil(vencimento);
            }

            var diaAcerto = _parcelaBase.Pessoa?.DiaAcerto == 0 ? vencimento.Day : _parcelaBase.Pessoa.DiaAcerto;
            // Moves the advanced date onto the settlement day, passing the previous due date
            // along. This result does become the base for the next row.
            vencimento = HelperDateTime.ObterVencimentoNoDiaAcerto(vencimento, diaAcerto, ultimaData);

            if (!DadosSistema.ConfiguracaoDto.Financeiro.EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento.Valor) return vencimento;
            // As in the other branch, the business-day shift is applied to the return value only.
            return HelperDateTime.ObterDataEmDiaUtil(vencimento);
        }

        #endregion

        #region Inteface IViewModel

        /// <summary>
        /// Always valid with no pendencies, so whether saving is possible depends only on
        /// PodeGravar's installment count.
        /// </summary>
        public override bool Valido
        {
            get { return true; }
        }

        public override string[] Pendencies { get { return new string[0]; } }       

        public ICommand GravarCommand { get; set; }
       
        #endregion

        #region Dispose

        /// <summary>
        /// Expects NovasParcelas to have been created by ProjectedAsViewModel. The command
        /// reference is dropped and the row list disposed before the base class cleans up.
        /// </summary>
        public override void Dispose()
        {
            GravarCommand = null;
            NovasParcelas.Dispose();
            base.Dispose();
        }

        #endregion
    }
}
