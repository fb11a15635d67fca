/*
 * Backs a collections screen that lists unpaid instalments for a due-date range and sends them to
 * customers by e-mail or WhatsApp. Pesquisar fills Itens from the service according to the
 * selected client situation, and the grid's selected rows are grouped by person before either send
 * command uses them. For e-mail, each person's instalments are rendered as HTML into a template
 * body, a boleto PDF may be attached, and the message goes out through an SMTP service factory.
 * For WhatsApp, one person's instalments are exported to a temporary PDF and shared with a phone
 * number the user picks or types. ProjectedAsViewModel must run before the commands, because they
 * all read SituacoesCliente.ItemSelecionado.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Grid;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo;
using MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Boleto;
using MelriRa.Infrastructure.Crosscutting.Email;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces.EnvioEmail;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using MelriRa.Infrastructure.Crosscutting.Report.Parcelas;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp.Classes;
using MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail;
using MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail.Validacao.Modelo;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using MelriRa.Application.Main.Dto.Financeiros.Enums;
using Otus.Infraestrutura.Interfaces;
using MelriRa.Application.Main.Dto.Financeiros.Boletos;
using System.IO;
using MelriRa.Infrastructure.Crosscutting.Interfaces.Boleto;
using MelriRa.Infrastructure.Crosscutting.Model.Boletos;
using MelriRa.Infrastructure.Crosscutting.Model.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Model.Correios;
using MelriRa.Infrastructure.Crosscutting.Model.Pessoas.Pessoas;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Icones;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas.ModeloCobranca;
using MelriRa.Application.Main.Dto.Auxiliares.Boletos;
using MelriRa.Application.Main.Dto.Financeiros.Configuracoes;

namespace Otus.Modulo.RenegociacaoECobrancas.ViewModels
{
    /// <summary>
    /// Collections view model whose commands depend on SituacoesCliente having a selected item and
    /// on the grid control being passed as the command parameter.
    /// </summary>
    public class CobrancaViewModel : ViewModelBase<RenegociacaoECobranca>
    {
        /// <summary>
        /// Service channel used for instalment queries, e-mail configurations, message templates
        /// and receipt lookups.
        /// </summary>
        private readonly IWService _service;
        /// <summary>
        /// Holds the service from the latest send so the finally block in EnviarEmail can dispose
        /// it even after a failure.
        /// </summary>
        private IEnvioEmailService _envioEmailService;
        /// <summary>
        /// Shared by both EnviarEmail overloads: reset to zero at the start of each batch,
        /// incremented only after a send completes, and read by the batch to decide whether to
        /// continue and which summary to show.
        /// </summary>
        private int _quantidadeDeEmailsEnviadosComSucesso;
        private readonly IBoletoProxyService _boletoProxyService;

        #region Constructors

        /// <summary>
        /// Wires the three commands. E-mail can always run, search is gated on the date range, and
        /// WhatsApp sharing is gated on PodeCompartilharWhatsApp.
        /// </summary>
        public CobrancaViewModel(IWService service, IBoletoProxyService boletoProxyService)
        {
            _service = service;
            _boletoProxyService = boletoProxyService;
            EnviarEmailCommand = new AsyncCommand<object>(EnviarEmail, item => true);
            PesquisarCommand = new DelegateCommand(Pesquisar, PodePesquisar);
            CompartilharWhatsAppCommand = new AsyncCommand<object>(CompartilharWhatsApp, PodeCompartilharWhatsApp);
        }

        private bool PodeCompartilharWhatsApp(object arg)
        {
            return true;
        }

        /// <summary>
        /// Sharing handles exactly one person. Zero selected rows ends it silently, and rows for
        /// two or more people only produce a message.
        /// </summary>
        private async Task CompartilharWhatsApp(object obj)
        {
            var itensSelecionados = RetornarItensSelecionados(obj);

            if (!itensSelecionados.Any())
                return;

            if (itensSelecionados.Count() > 1)
            {
                DialogoFactory.MostrarDialogoConfirma("Selecione apenas uma pessoa");

                return;
            }

            // A new Guid in the name keeps repeated shares for the same person from overwriting
            // each other's file in the temp folder.
            var nomeArquivoPdf = $"Parcelas_{string.Join("_", itensSelecionados.FirstOrDefault().FirstOrDefault().PessoaNome)}_{Guid.NewGuid()}.pdf";

            var caminhoArquivoPdf = Path.Combine(Path.GetTempPath(), nomeArquivoPdf);

            // Only the first group is used, which after the check above is the single selected
            // person.
            var dadosParcelaReport = ObterDadosParcelaReport(itensSelecionados.FirstOrDefault().ToList());

            var reportComHeaderRodape = ParcelaComCabecalhoERodape.Criar()
                                                .ComDadosParcelas(dadosParcelaReport)
                                                .Build();

            // The PDF must be on disk before the step below reads it back as Base64 for the upload
            // payload.
            reportComHeaderRodape.ExportToPdf(caminhoArquivoPdf);

            var parcelaReport = itensSelecionados.FirstOrDefault().FirstOrDefault();          

            // A null result means the user cancelled the phone prompt, so nothing is sent. The PDF
            // already written to the temp folder stays there.
            var telefone = RetornarNumeroWhatsAppDestinatario(parcelaReport);

            if (HelperObject.IsNull(telefone))
                return;                        

            var dadosArquivoFtp = DadosArquivoFtp.Criar()
                        .ComArquivoEnvio(Objeto<ArquivoEnvio>.Criar.ComNomeArquivo(nomeArquivoPdf).ComArquivoBase64(Convert.ToBase64String(File.ReadAllBytes(caminhoArquivoPdf))))
                        .ComTipoArquivoWhatsApp(TipoArquivoWhatsApp.Documento)
                        .ComTipoArquivoCompartilhando("Parcelas");

            var arquivos = new List<DadosArquivoFtp>();

            if (HelperObject.IsNotNull(dadosArquivoFtp))
                arquivos.Add(dadosArquivoFtp);

            await CompartilharArquivosAsync(arquivos, telefone);
        }

        /// <summary>
        /// Builds the candidate list in priority order: the WhatsApp number when it has digits,
        /// then every mobile, and the main phone only when both are absent. Because of that
        /// fallback the list is never empty. With two or more candidates the user picks one from a
        /// combo box, and cancelling gives null through the ?. operator. With one candidate its
        /// number pre-fills a free-text prompt, and anything but OK returns null.
        /// </summary>
        private string RetornarNumeroWhatsAppDestinatario(RecebimentoRenegociacaoDto dto)
        {
            var pessoaDto = DadosSistema.GetService().Canal(Svc => Svc.ObterPessoaPorId(dto.PessoaReferencia));

            var listaTelefone = new List<TelefoneDto>();

            if (!string.IsNullOrEmpty(pessoaDto.TelefoneWhatsApp.Numero))
                listaTelefone.Add(pessoaDto.TelefoneWhatsApp);

            listaTelefone.AddRange(pessoaDto.Celulares);

            if (!listaTelefone.Any())
                listaTelefone.Add(pessoaDto.TelefonePrincipal);

            if (listaTelefone.Count > 1)
                return DialogoFactory.MostrarDialogoComboBox(
                    "Informe o celular com DDD e número.",
                    "WhatsApp",
                    listaTelefone,
                    "ToText",
                    true)?.Numero;

            var destinatario = string.Empty;

            if (listaTelefone.Count == 1)
                destinatario = listaTelefone.FirstOrDefault().Numero;

            if (DialogoFactory.MostrarDialogoEntradaString(
                ref destinatario,
                "WhatsApp",
                "Informe o celular com DDD e número.") != MessageBoxResult.OK)
            {
                return null;
            }

            return destinatario;
        }       

        /// <summary>
        /// Shows the loader, then hands the files, phone, template message, server address and
        /// issuer CPF/CNPJ to the WhatsApp client. The loader is hidden inside the continuation, so
        /// it stays visible until the share finishes or faults.
        /// </summary>
        private async Task CompartilharArquivosAsync(
            IEnumerable<DadosArquivoFtp> arquivos, string telefone)
        {
            LoaderProcessoService.MostrarLoader("Compartilhando...");

            await WhatsAppService.Criar()
                .ComProxy(DadosSistema.ObterProxy())
                .ComTelefone(telefone)
                .ComArquivos(arquivos)
                .ComMensagemWhatsApp(ObterMensagemModeloWhatsapp())
                .ComEnderecoServidor(DadosSistema.EnderecoServidorWhatsApp)
                .ComCpfCnpjEmitente(DadosSistema.EmpresaLogada.CpfCnpj)
                .Compartilhar()
                .ContinueWith(task =>
                {
                    LoaderProcessoService.EsconderLoader();

                    // A faulted share shows the exception and skips both result dialogs.
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                        return;
                    }

                    // A non-empty result string is taken as a message from the service and shown
                    // instead of the success text. Only an empty or null result counts as success.
                    if (!string.IsNullOrEmpty(task.Result))
                    {
                        DialogoFactory.MostrarDialogoConfirma(task.Result);
                        return;
                    }                        

                    DialogoFactory.MostrarDialogoConfirma($"Compartilhado com sucesso com: {telefone}");
                });
        }

        /// <summary>
        /// Picks the WhatsApp text by client situation. When no template reference is configured
        /// for that situation, it falls back to the generic auxiliary WhatsApp message. Otherwise
        /// it fetches the template by reference and blocks on .Result. Any situation value other
        /// than the two handled cases returns an empty string.
        /// </summary>
        public string ObterMensagemModeloWhatsapp()
        {
            var mensagem = string.Empty;

            switch (SituacoesCliente.ItemSelecionado.Value)
            {
                case SituacaoCliente.Inadimplentes:
                    mensagem = HelperString.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Financeiro.ModeloMensagemCobrancaInadimplente.Referencia)
                        ? DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp.Valor
                        : _service.Canal(x => x.ObterPorReferencia(DadosSistema.ConfiguracaoDto?.Financeiro?.ModeloMensagemCobrancaInadimplente?.Referencia)).Result.Mensagem;
                    break;
                case SituacaoCliente.Adimplentes:
                    mensagem = HelperString.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Financeiro.ModeloMensagemCobrancaAdimplente.Referencia)
                        ? DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp.Valor
                        : _service.Canal(x => x.ObterPorReferencia(DadosSistema.ConfiguracaoDto?.Financeiro?.ModeloMensagemCobrancaAdimplente?.Referencia)).Result.Mensagem;
                    break;
            }

            return mensagem;
        }

        /// <summary>
        /// Sends one e-mail per person among the selected rows. It loads the SMTP and template
        /// configuration for the current situation, renders each person's instalments into the
        /// body, optionally attaches boletos, and collects the names of people without an e-mail
        /// address so they can be reported together at the end. Any exception from configuration or
        /// rendering is shown to the user, and the finally block always hides the loader.
        /// </summary>
        private async Task EnviarEmail(object obj)
        {
            try
            {
                var itensSelecionados = RetornarItensSelecionados(obj);

                if (!itensSelecionados.Any())
                    return;

                _quantidadeDeEmailsEnviadosComSucesso = 0;

                LoaderProcessoService.MostrarLoader("Enviando e-mail...");

                // The switch replaces this instance for the two known situations. For any other
                // value this empty configuration is used, and it fails the SMTP check below.
                var configuracaoEmail = new ConfiguracaoEmailDto();

                switch (SituacoesCliente.ItemSelecionado.Value)
                {
                    case SituacaoCliente.Inadimplentes:
                        configuracaoEmail = await _service.Canal(x => x.ObterConfiguracaoEmailCobrancaInadimplenteAsync());
                        break;
                    case SituacaoCliente.Adimplentes:
                        configuracaoEmail = await _service.Canal(x => x.ObterConfiguracaoEmailCobrancaAdimplenteAsync());
                        break;                        
                }

                // The original template body is kept aside because ModeloEmail.Corpo is
                // overwritten for each person. Replacing from this copy every time means the tags
                // are still present for the second and later recipients.
                var corpoEmail = configuracaoEmail.ModeloEmail.Corpo;

                // Stops the whole batch before any report is built when no SMTP server is
                // configured. The catch block shows this message.
                if (string.IsNullOrEmpty(configuracaoEmail.ServidorSmtp))
                {
                    throw new Exception("Acesse Configurações/Auxiliar para configurar os dados do servidor de envio de e-mail.");
                }

                var semEmailNoCadastro = new List<string>();

                foreach (var recebimentoRenegociacaoDto in itensSelecionados)
                {
                    // Each person gets a fresh stream for the HTML export, and the finally block
                    // below closes it even when the loop continues early or the send fails.
                    var memoryStream = new MemoryStream();

                    try
                    {
                        var parcelaRenegociacao = recebimentoRenegociacaoDto.FirstOrDefault();

                        // Only the first row's address is checked because every row in a group
                        // belongs to the same person. People without one are skipped and listed in
                        // a dialog after the loop.
                        if (string.IsNullOrEmpty(parcelaRenegociacao.EmailCobrancaPrincipal))
                        {
                            semEmailNoCadastro.Add(parcelaRenegociacao.PessoaNome);
                            continue;
                        }

                        var dadosParcelaReport = ObterDadosParcelaReport(recebimentoRenegociacaoDto.ToList());

                        var report = Parcela.Criar().ComDadosParcelas(dadosParcelaReport).Build();

                        report.ExportToHtml(memoryStream);

                        // The export leaves the position at the end of the stream, so it is
                        // rewound before the HTML is read back.
                        memoryStream.Seek(0, SeekOrigin.Begin);

                        string htmlParcelas = new StreamReader(memoryStream).ReadToEnd();

                        // The instalment-list tag is replaced by the rendered HTML table, and the
                        // person-name tag by the person's name.
                        configuracaoEmail.ModeloEmail.Corpo = corpoEmail
                            .Replace(TagEmailModeloFinanceiro.CobrancaListaParcela.RetornarDescricao(), htmlParcelas)
                            .Replace(TagEmailModeloFinanceiro.NomePessoa.RetornarDescricao(), parcelaRenegociacao.PessoaNome);

                        string boleto = null;
                        string nomeArquivoBoleto = null;

                        // Boletos are attached only when the financial setting allows it and at
                        // least one of the person's instalments is a boleto. The non-boleto rows
                        // in the group are ignored here.
                        if (DadosSistema.ConfiguracaoDto.Financeiro.AnexarBoletoEmailAdimplenteInadimplente.Valor)
                        {
                            if (recebimentoRenegociacaoDto.Any(a => a.IsBoleto))
                            {
                                var idRecebimento = recebimentoRenegociacaoDto.Where(a => a.IsBoleto).Select(a => a.Id);

                                // The boleto receipts are reloaded by id, converted into boleto
                                // proxies, and merged into one PDF returned as a string.
                                boleto = BoletoService.ObterArquivoPdf(_service.Canal(x => x.ObterPorId(idRecebimento.ToArray()))
                                                                               .Select(x => _boletoProxyService.RetornarBoletoProxy(x.To<RecebimentoDto>())).ToList());

                                // The file name joins every row of the group, not just the boleto
                                // rows. For example, documents 10 order 1 and 10 order 2 give
                                // "Boleto_10-1_10-2 <guid>.pdf".
                                nomeArquivoBoleto = $"Boleto_{string.Join("_", recebimentoRenegociacaoDto.Select(x => $"{x.Documento}-{x.Ordem}"))} {Guid.NewGuid()}.pdf";
                            }
                        }

                        await EnviarEmail(configuracaoEmail,
                            DadosEmail.Criar().ComNomeEmpresa(parcelaRenegociacao.EmpresaNome)
                                              .ComNomePessoa(parcelaRenegociacao.PessoaNome)
                                              .ComEmailPessoa(parcelaRenegociacao.EmailCobrancaPrincipal)
                                              .ComBoleto(boleto)
                                              .ComNomeArquivoBoleto(nomeArquivoBoleto)
                                              .Build());

                        // The batch ends as soon as a send leaves the success counter at zero, for
                        // example when the first recipient's send fails or is cancelled. That
                        // skips the remaining people and the summary dialogs, though the loader is
                        // still hidden.
                        if (_quantidadeDeEmailsEnviadosComSucesso == 0)
                            return;
                    }
                    finally
                    {
                        memoryStream.Close();
                    }
                }

                // The singular and plural branches differ only in the wording of the header. Both
                // list the names one per line after it.
                if (semEmailNoCadastro.Count > 0)
                {
                    if (semEmailNoCadastro.Count == 1)
                    {
                        DialogoFactory.MostrarDialogoConfirma(semEmailNoCadastro.Aggregate(
                            "Não foi possível enviar para o seguinte destinatário, pois está sem endereço de e-mail principal ou cobrança no cadastro: \n",
                            (current, s) => current + (s + Environment.NewLine)));
                    }
                    else
                    {
                        DialogoFactory.MostrarDialogoConfirma(semEmailNoCadastro.Aggregate(
                            "Não foi possível enviar e-mail para os seguintes destinatários, pois estão sem endereço de e-mail principal ou cobrança no cadastro: \n",
                            (current, s) => current + (s + Environment.NewLine)));
                    }
                }

                // With one success this shows the plain confirmation, and with more it shows the
                // count, such as "para 3 destinatários".
                if (_quantidadeDeEmailsEnviadosComSucesso > 0)
                {
                    DialogoFactory.MostrarDialogoConfirma(_quantidadeDeEmailsEnviadosComSucesso == 1 ?
                            "E-mail enviado com sucesso."
                            : $"E-mail enviado com sucesso para {_quantidadeDeEmailsEnviadosComSucesso} destinatários.");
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
        /// Maps each instalment row to report data one-to-one, turning the order number into a
        /// string and carrying NomeDocumentoToText as the person text. Select is lazy, so the rows
        /// are read only when the report builder enumerates them.
        /// </summary>
        private static IEnumerable<DadosParcelaReport> ObterDadosParcelaReport(IEnumerable<RecebimentoRenegociacaoDto> recebimentos)
        {
            return recebimentos.Select(parcela =>
                DadosParcelaReport.Criar()
                    .ComValor(parcela.Valor)
                    .ComDataEmissao(parcela.DataEmissao)
                    .ComDataVencimento(parcela.DataVencimento)
                    .ComDocumento(parcela.Documento)
                    .ComJuro(parcela.Juro)
                    .ComMulta(parcela.Multa)
                    .ComOrdem(parcela.Ordem.ToString())
                    .ComValorTotal(parcela.ValorTotal)
                    .ComValorQuitacao(parcela.ValorQuitacao)
                    .ComPessoaToText(parcela.NomeDocumentoToText));
        }

        /// <summary>
        /// Expects the grid control as the command parameter and groups its selected rows by
        /// PessoaReferencia, one group per person. Any other parameter, including null, yields an
        /// empty sequence, which both send commands treat as "nothing to do".
        /// </summary>
        private IEnumerable<IGrouping<string, RecebimentoRenegociacaoDto>> RetornarItensSelecionados(object obj)
        {
            var gridControl = obj as GridControl;

            return gridControl?.SelectedItems.OfType<RecebimentoRenegociacaoDto>().GroupBy(a => a.PessoaReferencia) ?? new List<IGrouping<string, RecebimentoRenegociacaoDto>>();
        }

        /// <summary>
        /// Sends one prepared message. Success is reported only by incrementing the shared counter.
        /// Any failure, including the user cancelling the e-mail dialog, is shown as a message and
        /// swallowed, so the caller checks the counter rather than catching exceptions.
        /// </summary>
        public async Task EnviarEmail(ConfiguracaoEmailDto configuracaoEmail, DadosEmail dadosEmail)
        {
            try
            {
                // The factory's current instance must be set before Create is called, since Create
                // builds the service from it.
                EmailServiceFactory.SetCurrent(ObterEnvioEmailService(configuracaoEmail, dadosEmail));

                _envioEmailService = EmailServiceFactory.Create();

                await _envioEmailService.Enviar();

                // This line is reached only when Enviar completes without throwing, so the counter
                // counts actual sends.
                _quantidadeDeEmailsEnviadosComSucesso++;
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message);
            }
            finally
            {
                _envioEmailService?.Dispose();
            }
        }

        /// <summary>
        /// Validates the template and assembles the SMTP send settings. It may show an editable
        /// e-mail dialog first, and it throws to abort the send, which the caller catches and
        /// shows.
        /// </summary>
        private EnvioEmailServiceFactory ObterEnvioEmailService(ConfiguracaoEmailDto configuracaoEmail, DadosEmail dadosEmail)
        {
            // A null-object template means none is configured, and the message asks the user to
            // check the template settings.
            if (HelperObject.Is<EmailModeloDtoNull>(configuracaoEmail.ModeloEmail))
                throw new Exception($"Verifique as configurações de modelo de e-mail!");

            // The sender's own address is added as a blind copy only when EnviarCopiaRemetente is
            // set. Otherwise an empty string is passed.
            var emailCcoRemetente = configuracaoEmail.EnviarCopiaRemetente ? configuracaoEmail.UsuarioEmail : string.Empty;

            var destinatario = dadosEmail.EmailPessoa;

            var anexos = new Lista<AnexoEmail>();

            // A boleto is attached only when both its content and its file name are present.
            if (!HelperString.IsNullOrEmpty(dadosEmail.Boleto) && !HelperString.IsNullOrEmpty(dadosEmail.NomeArquivoBoleto))
            {
                anexos.Adicionar(new AnexoEmail(
                    dadosEmail.Boleto,
                    dadosEmail.NomeArquivoBoleto
                ));
            }

            var email = new Email()
                .ComAssunto(configuracaoEmail.ModeloEmail.Assunto)
                .ComCorpo(configuracaoEmail.ModeloEmail.Corpo)
                .ComEmailResposta(configuracaoEmail.ModeloEmail.EmailParaResposta)
                .ComEmailDestinatario(dadosEmail.EmailPessoa)
                .ComAnexos(anexos);

            // The user reviews and edits the message when automatic sending is off or the person
            // has no address. Cancelling the dialog or leaving the recipient blank aborts this
            // recipient with an exception.
            if (!configuracaoEmail.EnviarEmailAutomaticamente
                || HelperIEnumerable.IsEmpty(destinatario))
            {
                if (DialogoFactory.MostrarDialogoEmail(
                        ref destinatario,
                        email,
                        new EnviarEmail(),
                        false,
                        false,
                        false
                    ) != MessageBoxResult.OK)
                {
                    throw new Exception("O e-mail não será enviado.");
                }

                if (HelperString.IsNullOrEmpty(email.EmailDestinatario))
                    throw new Exception("O e-mail não será enviado. Destinatário não informado.");
            }

            // The recipient, subject, body and reply-to address are taken from the email object
            // after the optional dialog, so the user's edits are what get sent. The sender, the
            // blind copy and the reply-to all use the logged company's name as display name.
            var envioEmailServiceFactory = new EnvioEmailServiceFactory()
                .SetarServidorSmtp(configuracaoEmail.ServidorSmtp)
                .SetarAssunto(email.Assunto)
                .SetarEmailCopiaOculta(emailCcoRemetente, DadosSistema.EmpresaLogada.Nome)
                .SetarEmailRemetenteParaResposta(email.EmailResposta, DadosSistema.EmpresaLogada.Nome)
                .SetarEmailRemetente(configuracaoEmail.UsuarioEmail, DadosSistema.EmpresaLogada.Nome)
                .AdicionarDestinatarios(email.EmailDestinatario, email.EmailDestinatario)
                .SetarMensagem(email.Corpo)
                .SetarPorta(configuracaoEmail.PortaEmail)
                .SetarSenha(configuracaoEmail.SenhaEmail)
                .SetarUsaSsl(configuracaoEmail.UsaSsl)
                .SetarIgnorarCertificadoInvalido(configuracaoEmail.IgnorarCertificadoInvalido);

            // Null entries in the attachment list are skipped before being handed to the factory.
            foreach (var anexoEmail in email.Anexos.Itens.Where(x => HelperObject.IsNotNull(x)))
            {
                envioEmailServiceFactory.AdicionarAnexo(anexoEmail.CaminhoArquivo, anexoEmail.NomeArquivo);
            }

            return envioEmailServiceFactory;
        }

        /// <summary>
        /// Loads instalments due between the two dates: overdue ones for defaulting clients and
        /// pending ones for clients up to date. Any other situation value leaves Itens unchanged.
        /// </summary>
        private void Pesquisar()
        {
            switch (SituacoesCliente.ItemSelecionado.Value)
            {
                case SituacaoCliente.Inadimplentes:
                    Itens = _service.Canal(service => service.ObterParcelasAtrasadasPorVencimento(DataVencimentoInicial, DataVencimentoFinal));
                    break;
                case SituacaoCliente.Adimplentes:
                    Itens = _service.Canal(service => service.ObterParcelasPendentesPorVencimento(DataVencimentoInicial, DataVencimentoFinal));
                    break;                
            }
        }

        /// <summary>
        /// Equal start and end dates are allowed, so a single day can be searched. A start date
        /// after the end date disables the command.
        /// </summary>
        private bool PodePesquisar()
        {
            return DataVencimentoInicial <= DataVencimentoFinal;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Rows shown in the grid, stored through the base class's GetProperty/SetProperty and
        /// replaced by each search.
        /// </summary>
        public IEnumerable<RecebimentoRenegociacaoDto> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        public DateTime DataVencimentoInicial
        {
            get { return GetProperty(() => DataVencimentoInicial); }
            set { SetProperty(() => DataVencimentoInicial, value); }
        }

        public DateTime DataVencimentoFinal
        {
            get { return GetProperty(() => DataVencimentoFinal); }
            set { SetProperty(() => DataVencimentoFinal, value); }
        }

        /// <summary>
        /// Pairs of display text and situation. The selected pair drives the search query, the
        /// e-mail configuration and the WhatsApp template.
        /// </summary>
        public Lista<KeyValuePair<string, SituacaoCliente>> SituacoesCliente
        {
            get { return GetProperty(() => SituacoesCliente); }
            set { SetProperty(() => SituacoesCliente, value); }
        }

        public ICommand PesquisarCommand { get; set; }
        public ICommand<object> EnviarEmailCommand { get; set; }
        public ICommand<object> CompartilharWhatsAppCommand { get; set; }

        #endregion

        #region Override methods

        /// <summary>
        /// Sets the search range to the whole previous calendar month. In March the range runs from
        /// the first to the last day of February, 28 or 29 days depending on the year. In January,
        /// AddMonths(-1) also rolls the year back, giving December of the previous year.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            var mesAnterior = DateTime.Now.AddMonths(-1).Month;

            var anoAnterior = DateTime.Now.AddMonths(-1).Year;

            DataVencimentoInicial = new DateTime(anoAnterior, mesAnterior, 1);

            DataVencimentoFinal = new DateTime(anoAnterior, mesAnterior,
                DateTime.DaysInMonth(anoAnterior, mesAnterior));

            // The situation list is built from every value of the enum and the first one is
            // selected, so ItemSelecionado has a value before any command runs.
            SituacoesCliente = new Lista<KeyValuePair<string, SituacaoCliente>>();

            SituacoesCliente.Adicionar(HelperEnum.ObterParDeValores<SituacaoCliente>());

            SituacoesCliente.PosicionarNoPrimeiro();
        }

        #endregion
    }
}
