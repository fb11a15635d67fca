/*
 * Merges payments through the movement service, then reloads the payments it returns and keeps
 * only the receivables that are boletos. If any remain, one dialog lets the user print them, email
 * them or share them over WhatsApp. Each choice first builds a single PDF with ObterArquivoBoleto,
 * through the DePagar API or the local boleto proxy. The email and WhatsApp paths can protect that
 * PDF with a password taken from the payer's CPF/CNPJ, and they read the payer from the first
 * receivable in the list. The merge result is returned as soon as the chosen action has been
 * started; the email and WhatsApp actions are not awaited.
 */
using MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.Analises;
using MelriRa.Application.Main.Dto.Financeiros.BaixasAbatimentos;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.ModuloBase.Services;
using MelriRa.Distributed.Wcf.Main.Contracts.MovimentacoesModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Domain.Main.Entities.Cadastros.Pessoas;
using MelriRa.Domain.Main.Entities.Financeiros.Analises;
using MelriRa.Domain.Main.Entities.Financeiros.BaixasAbatimentos;
using MelriRa.Domain.Main.Entities.Financeiros.PagamentosRecebimentos;
using MelriRa.Domain.Main.Entities.Financeiros.PagamentosRecebimentos.Classes;
using MelriRa.Infrastructure.Crosscutting.Boleto;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Email;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces.EnvioEmail;
using MelriRa.Infrastructure.Crosscutting.Interfaces.Reports;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using MelriRa.Infrastructure.Crosscutting.Report.Parcelas;
using MelriRa.Infrastructure.Crosscutting.Report.Reports.Boletos;
using MelriRa.Infrastructure.Crosscutting.Report.Reports.Parcelas.ArquivoLogBoletos;
using MelriRa.Infrastructure.Crosscutting.Service;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Conta;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp.Classes;
using MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail;
using Otus.Infraestrutura.Exceptions;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Icones;
using Otus.Infraestrutura.Tags;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Lookups;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.MesclarPagamentos
{
    /// <summary>
    /// Form view model whose save step is the payment merge; an empty string is passed to the base
    /// constructor.
    /// </summary>
    public class MesclarPagamentosFichaViewModel : FichaBasePersistir<MovimentacaoDto, MesclarPagamentosViewModel>
    {
        /// <summary>
        /// Service channel used for the merge, the payment lookup and the email configuration;
        /// other calls in this class go through DadosSistema.GetService() instead.
        /// </summary>
        private readonly IWService _service;
        /// <summary>
        /// Turns each receivable into the boleto model that BoletoService uses for local PDF
        /// generation.
        /// </summary>
        private readonly IBoletoProxyService _boletoProxyService;

        public MesclarPagamentosFichaViewModel(IWService service, IBoletoProxyService boletoProxyService) : base(string.Empty)
        {
            _service = service;
            _boletoProxyService = boletoProxyService;
        }

        /// <summary>
        /// Sends the form as a MesclarPagamentosDto, then asks for the payments listed in
        /// PagamentosMescladosReferencia. The merge result is returned whatever the user picks in
        /// the dialog. The dialog maps Yes to print, No to email and OK to WhatsApp; any other
        /// result, such as closing the dialog, does nothing with the boletos.
        /// </summary>
        protected override async Task<MovimentacaoDto> Persistir(IFormularioEntity formulario)
        {
            var dto = formulario.ToDto<MesclarPagamentosDto>();
            var retorno = await _service.Canal<IMovimentacaoSaidaModuleService, Task<MovimentacaoDto>>(service => service.MesclarPagamentos(dto));

            // This lookup is a plain synchronous call through Canal, unlike the awaited merge call
            // above it.
            var dtoPagamento = _service.Canal<IRecebimentoModuleService, IEnumerable<PagamentoRecebimentoDto>>(service => service.ObterPorId(retorno.PagamentosMescladosReferencia.ToArray()));

            // OfType drops entries that are not RecebimentoDto, so only receivables flagged as
            // boleto are kept.
            var listaNovasParcelasAdicionadas = dtoPagamento.OfType<RecebimentoDto>().Where(dtoPagamentosRecebimento => dtoPagamentosRecebimento.IsBoleto).ToList();

            // Without boletos among the merged payments, no dialog is shown.
            if (!listaNovasParcelasAdicionadas.Any())
                return retorno;
            
            var resultado = DialogoFactory.MostrarDialogoImprimirEnviarEmail("Qual operação deseja realizar com os boletos?", false);

            switch (resultado)
            {
                case MessageBoxResult.Yes:
                    // Each branch awaits ObterArquivoBoleto on its own, so the PDF is generated
                    // only for the option actually chosen.
                    ImprimirBoleto(await ObterArquivoBoleto(listaNovasParcelasAdicionadas));
                    break;
                case MessageBoxResult.No:
                    EnviarBoleto(await ObterArquivoBoleto(listaNovasParcelasAdicionadas), listaNovasParcelasAdicionadas);
                    break;
                case MessageBoxResult.OK:
                    CompartilharBoletoWhatsApp(await ObterArquivoBoleto(listaNovasParcelasAdicionadas), listaNovasParcelasAdicionadas);
                    break;
            }

            return retorno;
        }

        /// <summary>
        /// Opens the PDF path with Process.Start. A failure is shown in a dialog instead of being
        /// thrown, so the save still completes.
        /// </summary>
        private void ImprimirBoleto(string arquivo)
        {
            try
            {
                Process.Start(arquivo);
            }
            catch (Exception exception)
            {
                DialogoFactory.MostrarDialogoConfirma(exception.Message, false);
            }
        }

        /// <summary>
        /// Uses the DePagar API only when every receivable's boleto transmission type has the
        /// description "DePagar". A mixed list goes entirely through local generation. The caller
        /// only calls this with a non-empty list.
        /// </summary>
        private async Task<string> ObterArquivoBoleto(IEnumerable<RecebimentoDto> listaNovasParcelasAdicionadas)
        {
            if (listaNovasParcelasAdicionadas.All(x => x.Conta.Agencia.Boleto.TipoTransmissao.Descricao.Equals("DePagar")))
            {
                var response = await DadosSistema.GetService().Canal<IDePagarModuleService, Task<MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Boleto.ArquivoBoletoDto>>(service => service.CriarBoleto(listaNovasParcelasAdicionadas.Select(x => x)));

                // Credits are checked after the boleto is created, so a low balance warns but
                // never blocks the current issue.
                var cretitos = await DadosSistema.GetService().Canal<IDePagarModuleService, Task<CreditosResponse>>(service => service.ObterCreditosDePagar());

                // The warning shows when credits are at or below the configured minimum: with a
                // minimum of 10, 10 credits warns and 11 does not.
                if (cretitos.creditos <= DadosSistema.ConfiguracaoDto.Geral.QuantidadeMinimaCreditoDePagar.Valor)
                    DialogoFactory.MostrarDialogoConfirma(string.Format("Atenção! Restam {0} créditos para emissão de boletos na plataforma DePagar. Verifique o saldo.", cretitos.creditos), false);

                return BoletoDePagarService.GerarArquivoLocal(response);
            }
            // Local path: one boleto model is built per receivable and all of them go into a
            // single PDF.
            return BoletoService.ObterArquivoPdf(listaNovasParcelasAdicionadas.Select(x => _boletoProxyService.RetornarBoletoProxy(x)).ToList());
        }

        /// <summary>
        /// async void so Persistir can start it without awaiting. Dialogs and exceptions from
        /// ObterEnvioEmailService run before the first await, and all failures, including the user
        /// cancelling, end up in ShowLastException.
        /// </summary>
        private async void EnviarBoleto(string arquivo, IEnumerable<RecebimentoDto> listaNovasParcelasAdicionadas)
        {
            try
            {
                // The factory is registered before Create is called, and Create's result is what
                // sends.
                EmailServiceFactory.SetCurrent(ObterEnvioEmailService(arquivo, listaNovasParcelasAdicionadas));
                await EmailServiceFactory.Create().Enviar();
                DialogoFactory.MostrarDialogoConfirma("E-mail enviado com sucesso!", false);
            }
            catch (Exception exception)
            {
                HelperException.ShowLastException(exception);
            }
        }

        /// <summary>
        /// Builds the sending factory from the boleto email configuration. The payer and the
        /// recipient address come from the first receivable's person. The file name lists every
        /// document and order, followed by a Guid: receivables 123 order 1 and 123 order 2 give
        /// "Boleto_123-1_123-2 &lt;guid&gt;.pdf".
        /// </summary>
        private EnvioEmailServiceFactory ObterEnvioEmailService(string boleto, IEnumerable<RecebimentoDto> listaNovasParcelasAdicionadas)
        {
            var configuracaoEmail = ObterConfiguracoesEmail();
            // The BCC copy goes to the sending account only when EnviarCopiaRemetente is set;
            // otherwise an empty string is passed.
            var enviarCopiaRemetente = configuracaoEmail.EnviarCopiaRemetente ? configuracaoEmail.UsuarioEmail : string.Empty;
            var pessoa = listaNovasParcelasAdicionadas.FirstOrDefault().Pessoa;
            var nomeArquivo = $"Boleto_{string.Join("_", listaNovasParcelasAdicionadas.Select(x => $"{x.Documento}-{x.Ordem}"))} {Guid.NewGuid()}.pdf";
            var emailDestinatario = pessoa.EmailCobrancaPrincipal.Endereco;
            var anexos = new Lista<AnexoEmail>();

            // nomeArquivo always has the literal prefix, so in practice only an empty boleto path
            // skips the attachment.
            if (!boleto.IsNullOrEmpty() && !nomeArquivo.IsNullOrEmpty())
            {
                // Protection needs the setting turned on and at least 6 characters left after
                // RemoveCaracteresAlfanumerico. Both the user and owner passwords are the
                // CopiarTexto(6) value of that string, and printing and copying stay allowed.
                if (DadosSistema.ConfiguracaoDto.Geral.ProtegerPdfExportadoComSenha.Valor && pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().Length >= 6)
                {
                    var caminhoArquivoOrigem = Path.GetDirectoryName(boleto);
                    var nomeArquivoSemExtensao = Path.GetFileNameWithoutExtension(boleto);
                    // The protected copy is written next to the original with a "_protegido"
                    // suffix; the attachment still shows the nomeArquivo name.
                    var nomeArquivoEncriptado = Path.Combine(caminhoArquivoOrigem, $"{nomeArquivoSemExtensao}_protegido.pdf");

                    using (Stream readerStream = new FileStream(boleto, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        using (Stream encryptedStream = new FileStream(nomeArquivoEncriptado, FileMode.Create, FileAccess.Write, FileShare.None))
                        {
                            iTextSharp.text.pdf.PdfEncryptor.Encrypt(new iTextSharp.text.pdf.PdfReader(readerStream), encryptedStream, 2, pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().CopiarTexto(6), pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().CopiarTexto(6), iTextSharp.text.pdf.PdfWriter.AllowPrinting | iTextSharp.text.pdf.PdfWriter.ALLOW_COPY);
                        }
                    }
                    anexos.Adicionar(new AnexoEmail(nomeArquivoEncriptado, nomeArquivo));
                }
                else
                {
                    anexos.Adicionar(new AnexoEmail(boleto, nomeArquivo));
                }
            }

            // Writes the filled-in body back into configuracaoEmail.ModeloEmail.Corpo, so it must
            // run before the Email object below reads Corpo.
            PreencherCorpoEmail(configuracaoEmail, listaNovasParcelasAdicionadas);

            var email = new MelriRa.Infrastructure.Crosscutting.Mvvm.Email()
                .ComAssunto(configuracaoEmail.ModeloEmail.Assunto)
                .ComCorpo(configuracaoEmail.ModeloEmail.Corpo)
                .ComEmailResposta(configuracaoEmail.ModeloEmail.EmailParaResposta)
                .ComEmailDestinatario(emailDestinatario)
                .ComAnexos(anexos);

            // The email dialog appears when automatic sending is off or the payer has no billing
            // address. Cancelling it, or leaving the recipient empty, throws to abort the send.
            if (!configuracaoEmail.EnviarEmailAutomaticamente || emailDestinatario.IsEmpty())
            {
                if (DialogoFactory.MostrarDialogoEmail(ref emailDestinatario,
                        email,
                        new EnviarEmail()) != MessageBoxResult.OK)
                {
                    throw new Exception("O e-mail não será enviado.");
                }
                // The recipient is read from the Email object rather than the ref variable,
                // because that object is what is sent afterwards.
                if (email.EmailDestinatario.IsNullOrEmpty())
                {
                    throw new Exception("O e-mail não será enviado. Destinatário não informado.");
                }
            }

            // The BCC, reply-to and sender all use the logged-in company's name alongside their
            // addresses.
            var retorno = new EnvioEmailServiceFactory()
                .SetarServidorSmtp(configuracaoEmail.ServidorSmtp)
                .SetarAssunto(email.Assunto)
                .SetarEmailCopiaOculta(enviarCopiaRemetente, DadosSistema.EmpresaLogada.Nome)
                .SetarEmailRemetenteParaResposta(email.EmailResposta, DadosSistema.EmpresaLogada.Nome)
                .SetarEmailRemetente(configuracaoEmail.UsuarioEmail, DadosSistema.EmpresaLogada.Nome)
                .AdicionarDestinatarios(email.EmailDestinatario, email.EmailDestinatario)
                .SetarMensagem(email.Corpo)
                .SetarPorta(configuracaoEmail.PortaEmail)
                .SetarSenha(configuracaoEmail.SenhaEmail)
                .SetarUsaSsl(configuracaoEmail.UsaSsl)
                .SetarIgnorarCertificadoInvalido(configuracaoEmail.IgnorarCertificadoInvalido);

            // Null attachment entries are skipped.
            foreach (var anexoEmail in email.Anexos.Itens.Where(x => x.IsNotNull()))
            {
                retorno.AdicionarAnexo(anexoEmail.CaminhoArquivo, anexoEmail.NomeArquivo);
            }

            return retorno;
        }

        private MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.ConfiguracaoEmailDto ObterConfiguracoesEmail()
        {
            // Blocks on the async configuration call with .Result; it runs inside EnviarBoleto
            // before any await, on the caller's thread.
            return _service.Canal<IConfiguracaoModuleService, Task<MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.ConfiguracaoEmailDto>>(x => x.ObterConfiguracaoEmailBoletoAsync()).Result;
        }

        /// <summary>
        /// Exports the boleto receivables as an HTML parcel report into memory. The PessoaContato
        /// tag in the template is replaced with the first payer's name, and the Fatura tag with
        /// that HTML.
        /// </summary>
        private void PreencherCorpoEmail(MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.ConfiguracaoEmailDto configuracaoEmail, IEnumerable<RecebimentoDto> listaNovasParcelasAdicionadas)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                try
                {
                    var dadosParcelaReport = ObterDadosParcelaReport(listaNovasParcelasAdicionadas);

                    var rel = Parcela.Criar().ComDadosParcelas(dadosParcelaReport).Build();
                    rel.ExportToHtml(stream);

                    // The export leaves the stream at its end; without rewinding, ReadToEnd would
                    // return an empty string.
                    stream.Seek(0, SeekOrigin.Begin);
                    var valueHtml = new StreamReader(stream).ReadToEnd();

                    configuracaoEmail.ModeloEmail.Corpo =
                        configuracaoEmail.ModeloEmail.Corpo
                            .Replace(HelperEnum.RetornarDescricao(TagEmailModeloFinanceiro.PessoaContato), listaNovasParcelasAdicionadas.FirstOrDefault().Pessoa.Nome)
                            .Replace(HelperEnum.RetornarDescricao(TagEmailModeloFinanceiro.Fatura), valueHtml);
                }
                finally
                {
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// Maps each receivable flagged as boleto to one report row. It filters IsBoleto again, so
        /// the method stays correct for any input list. The query is lazy and runs when the report
        /// is built.
        /// </summary>
        private static IEnumerable<DadosParcelaReport> ObterDadosParcelaReport(IEnumerable<RecebimentoDto> recebimentos)
        {
            return recebimentos.Where(x => x.IsBoleto).Select(parcela => DadosParcelaReport.Criar()
                .ComValor(parcela.Valor)
                .ComDataEmissao(parcela.DataInclusao)
                .ComDataVencimento(parcela.DataVencimento)
                .ComDocumento(parcela.Documento)
                .ComJuro(parcela.Juro)
                .ComMulta(parcela.Multa)
                .ComOrdem(parcela.Ordem.ToString())
                .ComValorTotal(parcela.ValorTotal)
                .ComValorQuitacao(parcela.ValorQuitacao)
            );
        }

        /// <summary>
        /// Runs the whole sharing flow on a task so Persistir is not held up. Faults reaching the
        /// continuation are shown through ShowLastException.
        /// </summary>
        public void CompartilharBoletoWhatsApp(string caminhoArquivoBoleto, IEnumerable<RecebimentoDto> listaNovasParcelasAdicionadas)
        {
            Task.Factory.StartNew(async () =>
            {
                var dto = listaNovasParcelasAdicionadas.FirstOrDefault().Pessoa;
                var telefone = RetornarNumeroWhatsAppDestinatario(dto);

                // A null or empty number, for example after the user cancels the number dialog,
                // ends sharing without any message.
                if (string.IsNullOrEmpty(telefone))
                    return;

                var nomeArquivo = $"Boleto_{string.Join("_", listaNovasParcelasAdicionadas.Select(x => $"{x.Documento}-{x.Ordem}"))} {Guid.NewGuid()}.pdf";

                DadosArquivoFtp arquivoFtp;
                // Uses the same protection rule and password as the email path. The protected copy
                // is read from disk right after the streams are disposed.
                if (DadosSistema.ConfiguracaoDto.Geral.ProtegerPdfExportadoComSenha.Valor && listaNovasParcelasAdicionadas.FirstOrDefault().Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().Length >= 6)
                {
                    var caminhoArquivoOrigem = Path.GetDirectoryName(caminhoArquivoBoleto);
                    var nomeArquivoSemExtensao = Path.GetFileNameWithoutExtension(caminhoArquivoBoleto);
                    var nomeArquivoEncriptado = Path.Combine(caminhoArquivoOrigem, $"{nomeArquivoSemExtensao}_protegido.pdf");

                    using (Stream readerStream = new FileStream(caminhoArquivoBoleto, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        using (Stream encryptedStream = new FileStream(nomeArquivoEncriptado, FileMode.Create, FileAccess.Write, FileShare.None))
                        {
                            iTextSharp.text.pdf.PdfEncryptor.Encrypt(new iTextSharp.text.pdf.PdfReader(readerStream), encryptedStream, 2, listaNovasParcelasAdicionadas.FirstOrDefault().Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().CopiarTexto(6), listaNovasParcelasAdicionadas.FirstOrDefault().Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().CopiarTexto(6), iTextSharp.text.pdf.PdfWriter.AllowPrinting | iTextSharp.text.pdf.PdfWriter.ALLOW_COPY);
                        }
                    }
                    // The PDF travels as base64 under the generated name, with file type Imagem
                    // and category "Boleto".
                    arquivoFtp = DadosArquivoFtp.Criar().ComArquivoEnvio(Objeto<ArquivoEnvio>.Criar.ComNomeArquivo(nomeArquivo).ComArquivoBase64(Convert.ToBase64String(File.ReadAllBytes(nomeArquivoEncriptado)))).ComTipoArquivoWhatsApp(TipoArquivoWhatsApp.Imagem).ComTipoArquivoCompartilhando("Boleto");
                }
                else
                {
                    arquivoFtp = DadosArquivoFtp.Criar().ComArquivoEnvio(Objeto<ArquivoEnvio>.Criar.ComNomeArquivo(nomeArquivo).ComArquivoBase64(Convert.ToBase64String(File.ReadAllBytes(caminhoArquivoBoleto)))).ComTipoArquivoWhatsApp(TipoArquivoWhatsApp.Imagem).ComTipoArquivoCompartilhando("Boleto");
                }

                var arquivos = new List<DadosArquivoFtp>();
                if (arquivoFtp.IsNotNull())
                    arquivos.Add(arquivoFtp);

                // Only one file is ever placed in the list, so the server address and issuer
                // CPF/CNPJ are always sent.
                await CompatilharArquivosAsync(arquivos, telefone);
            })
            .ContinueWith((task) =>
            {
                if (task.IsFaulted)
                    HelperException.ShowLastException(task.Exception);
            });
        }

        /// <summary>
        /// Reloads the person by Id to get current phones. The WhatsApp phone goes first when its
        /// number is non-empty, followed by all cell phones. The main phone is used only when
        /// neither gives an entry, so the list always has at least one item. For example, a
        /// WhatsApp phone plus two cell phones gives three entries and a combo-box choice.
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

            if (telefones.Count > 1)
            {
                // With several candidates, the selected phone's number is returned, or null if
                // nothing was chosen.
                return DialogoFactory.MostrarDialogoComboBox("Informe o celular com DDD e número.", "WhatsApp", telefones, "ToText", true)?.Numero;
            }

            var numero = string.Empty;

            if (telefones.Count == 1)
            {
                numero = telefones.FirstOrDefault().Numero;
            }

            // A single candidate pre-fills an editable input; any result other than OK returns
            // null.
            var retorno = DialogoFactory.MostrarDialogoEntradaString(ref numero, "WhatsApp", "Informe o celular com DDD e número.", mostrarBooleano: false, campoObrigatorio: true, descricaoEntradaValores: numero);

            if (retorno != MessageBoxResult.OK)
                return null;

            return numero;
        }

        /// <summary>
        /// The message text is the configured default WhatsApp message when no boleto message
        /// template reference is set. Otherwise the template is fetched by that reference, blocking
        /// with .Result. The continuation reports a fault, shows any text the service returned, or
        /// confirms success with the phone number when that text is empty.
        /// </summary>
        private async Task CompatilharArquivosAsync(IEnumerable<DadosArquivoFtp> arquivos, string telefone)
        {
            var mensagem = DadosSistema.ConfiguracaoDto.Financeiro.ModeloMensagemBoleto.Referencia;
            var retornoMensagem = mensagem.IsNullOrEmpty() ? DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp.Valor : DadosSistema.GetService().Canal<IMensagemWhatsappModeloModuleService, Task<MensagemWhatsappModeloDto>>(service => service.ObterPorReferencia(DadosSistema.ConfiguracaoDto?.Financeiro?.ModeloMensagemBoleto?.Referencia)).Result.Mensagem;
            await WhatsAppService.Criar().ComProxy(DadosSistema.ObterProxy()).ComTelefone(telefone).ComArquivos(arquivos).ComMensagemWhatsApp(retornoMensagem)
                .ComEnderecoServidor(arquivos.Any() ? DadosSistema.EnderecoServidorWhatsApp : string.Empty).ComCpfCnpjEmitente(arquivos.Any() ? DadosSistema.EmpresaLogada.CpfCnpj : string.Empty)
                .Compartilhar().ContinueWith(task =>
                {
                    if (task.IsFaulted)
                        HelperException.ShowLastException(task.Exception);
                    else if (!string.IsNullOrEmpty(task.Result))
                        DialogoFactory.MostrarDialogoConfirma(task.Result, false);
                    else
                        DialogoFactory.MostrarDialogoConfirma($"Compartilhado com sucesso com: {telefone}", false);
                });
        }
    }
}
