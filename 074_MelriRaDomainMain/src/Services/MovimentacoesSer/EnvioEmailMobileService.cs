/*
 * Sends a movimentação (a sale document, quote or fiscal document) by e-mail. The public entry
 * points load the record by ID and fill in its payments, then pass it to a private EnviarEmail.
 * That method picks the company's e-mail configuration for the movimentação type, builds the body
 * from the template, and collects PDF and XML attachments for the document type. The
 * configuration, attachments and body then go into an EnvioEmailServiceFactory. That factory is
 * set as the current one in EmailServiceFactory, and the service created from it sends the
 * message.
 */
using DevExpress.XtraPrinting;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.EmailsModelo;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Email;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces.EnvioEmail;
using MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.IO;
using MelriRa.Domain.Core;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    [DoNotVirtualize]
    public class EnvioEmailMobileService : IEnvioEmailMobileService
    {
        /// <summary>
        /// Read-only repositories and the file generator, set once in the constructor. They are
        /// used to find the movimentação, the e-mail configuration and the issuing company, and to
        /// produce attachment files.
        /// </summary>
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IGeradorArquivoDocumentoFiscalEletronicoMobile _geradorArquivoDocumentoFiscalEletronicoMobile;

        public EnvioEmailMobileService(IPessoaRepositoryRead pessoaRepositoryRead, IMovimentacaoRepositoryRead movimentacaoRepositoryRead, IConfiguracaoRepositoryRead configuracaoRepositoryRead, IGeradorArquivoDocumentoFiscalEletronicoMobile geradorArquivoDocumentoFiscalEletronicoMobile)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _geradorArquivoDocumentoFiscalEletronicoMobile = geradorArquivoDocumentoFiscalEletronicoMobile;
        }

        /// <summary>
        /// Método para enviar email da movimentação.
        /// </summary>
        /// <param name="emailDestinatario">Email do destinatário.</param>
        /// <param name="id">Id da movimentação.</param>
        /// <param name="idEmpresa">Id da empresa.</param>
        /// <param name="paginasAnexasDavOs">Recibo do DAV de OS.</param>
        public async Task EnviarEmail(string emailDestinatario, string id, string idEmpresa, KeyValuePair<string, string> dadosBoletos, PageList paginasAnexasDavOs = null)
        {
            // Tries the mobile order ID first; only if that finds nothing is the same string
            // parsed as a reference and looked up by primary key. A caller may therefore pass
            // either kind of ID.
            var movimentacao = _movimentacaoRepositoryRead.FindOne(MovimentacaoSpecification.PorIdPedidoMobile(id))
                               ??
                               _movimentacaoRepositoryRead.GetById(id.TryParseReferencia());

            // The record is null only when both lookups fail; the message repeats the ID as given,
            // whatever its form.
            if (movimentacao == null)
                throw new Exception(string.Format("Não é possível enviar o e-mail. Nenhuma movimentação corresponde ao ID {0}.", id));

            // Both public entry points load payments and receipts before the shared private
            // overload runs, so that overload sees a record in the same state either way.
            _movimentacaoRepositoryRead.PreencherPagamentosRecebimentos(movimentacao);

            await EnviarEmail(emailDestinatario, movimentacao, dadosBoletos, paginasAnexasDavOs);
        }

        /// <summary>
        /// Método para enviar email da movimentação.
        /// </summary>
        /// <param name="emailDestinatario">Email do destinatário.</param>
        /// <param name="idDocumentoFiscal">Id do documento fiscal.</param>
        public async Task EnviarEmailDocumentoFiscal(string emailDestinatario, string idDocumentoFiscal, KeyValuePair<string, string> dadosBoletos)
        {
            // The as cast means a record that exists but is not a DocumentoFiscal is also null
            // here and raises the same "not found" exception.
            var documentoFiscal = _movimentacaoRepositoryRead.GetById(idDocumentoFiscal.TryParseReferencia()) as DocumentoFiscal;

            if (documentoFiscal == null)
                throw new Exception(string.Format("Não é possível enviar o e-mail. Nenhum documento fiscal corresponde ao ID {0}.", idDocumentoFiscal));

            _movimentacaoRepositoryRead.PreencherPagamentosRecebimentos(documentoFiscal);

            // No OS receipt pages are passed from here, so paginasAnexasDavOs takes its default of
            // null.
            await EnviarEmail(emailDestinatario, documentoFiscal, dadosBoletos);
        }

        /// <summary>
        /// Método que enviar o e-mail.
        /// </summary>
        /// <param name="emailDestinatario">Email do cliente.</param>
        /// <param name="movimentacao">Movimentação</param>
        private async Task EnviarEmail(string emailDestinatario, Movimentacao movimentacao, KeyValuePair<string, string> dadosBoletos, PageList paginasAnexasDavOs = null)
        {
            var anexos = new List<AnexoEmail>();

            // The configuration is resolved before anything else, so an unsupported type or
            // missing configuration throws before any file is generated.
            var configuracaoEmail = await ObterConfiguracaoEmail(movimentacao.EmpresaReferencia.ToStringEmptyWhenDefault(), movimentacao.Tipo);
            EmailModelo emailModelo = (EmailModelo)configuracaoEmail.ObterEmailModelo();

            // The body is built from the template's Corpo before attachments are generated.
            var corpo = MontarCorpoEmail(emailModelo, movimentacao);

            movimentacao.ToDo<DocumentoFiscal>(documentoFiscal =>
            {
                var pdf = _geradorArquivoDocumentoFiscalEletronicoMobile.GerarPdf(documentoFiscal);
                var xml = _geradorArquivoDocumentoFiscalEletronicoMobile.GerarXml(documentoFiscal);

                anexos.Add(new AnexoEmail(pdf.Key, pdf.Value));
                anexos.Add(new AnexoEmail(xml.Key, xml.Value));
                // The caller's dadosBoletos pair is attached as given; only this fiscal-document
                // branch uses it.
                anexos.Add(new AnexoEmail(dadosBoletos.Key, dadosBoletos.Value));
            });

            movimentacao.ToDo<DocumentoAuxiliarVenda>(documentoAuxiliarVenda =>
            {
                // The issuing company is looked up from the document's EmpresaReferencia and
                // passed to the PDF generator. The as cast gives null if that person is not an
                // Emitente.
                var emitente = _pessoaRepositoryRead.GetById(documentoAuxiliarVenda.EmpresaReferencia) as Emitente;

                var pdf = _geradorArquivoDocumentoFiscalEletronicoMobile.GerarPdf(documentoAuxiliarVenda, emitente);

                anexos.Add(new AnexoEmail(pdf.Key, pdf.Value));
            });

            movimentacao.ToDo<Orcamento>(orcamento =>
            {
                var emitente = _pessoaRepositoryRead.GetById(orcamento.EmpresaReferencia) as Emitente;

                var pdf = _geradorArquivoDocumentoFiscalEletronicoMobile.GerarPdf(orcamento, emitente);

                anexos.Add(new AnexoEmail(pdf.Key, pdf.Value));
            });

            movimentacao.ToDo<DocumentoAuxiliarVendaOrdemServico>(documentoAuxiliarVendaOrdemServico =>
            {
                var emitente = _pessoaRepositoryRead.GetById(documentoAuxiliarVendaOrdemServico.EmpresaReferencia) as Emitente;

                // The only branch that uses paginasAnexasDavOs; it passes the caller's extra pages
                // into the OS PDF.
                var pdf = _geradorArquivoDocumentoFiscalEletronicoMobile.GerarPdf(documentoAuxiliarVendaOrdemServico, emitente, paginasAnexasDavOs);

                anexos.Add(new AnexoEmail(pdf.Key, pdf.Value));
            });

            await EnviarEmail(configuracaoEmail, anexos, movimentacao, emailDestinatario, corpo);
        }

        /// <summary>
        /// Método que obtém a configuração de email conforme o tipo da movimentação.
        /// </summary>
        /// <param name="idEmpresa">Id da empresa.</param>
        /// <param name="tipoMovimentacao">Tipo da movimentação.</param>
        private async Task<ConfiguracaoEmail> ObterConfiguracaoEmail(string idEmpresa, TipoMovimentacao tipoMovimentacao)
        {
            // Stays null unless one of the checks below matches. The types compared are distinct,
            // so at most one lookup runs per call.
            ConfiguracaoEmail configuracaoEmail = null;

            if (tipoMovimentacao == TipoMovimentacao.NotaFiscalConsumidorEletronica)
                configuracaoEmail = await _configuracaoRepositoryRead.ObterConfiguracaoEmail(idEmpresa, configuracao => configuracao.Saida.ModeloEmailNotaFiscalEletronica);

            if (tipoMovimentacao == TipoMovimentacao.CupomFiscalEletronico)
                configuracaoEmail = await _configuracaoRepositoryRead.ObterConfiguracaoEmail(idEmpresa, configuracao => configuracao.Saida.ModeloEmailCupomFiscalEletronico);

            if (tipoMovimentacao == TipoMovimentacao.NotaFiscalEletronica)
                configuracaoEmail = await _configuracaoRepositoryRead.ObterConfiguracaoEmail(idEmpresa, configuracao => configuracao.Saida.ModeloEmailNotaFiscalEletronica);

            if (tipoMovimentacao == TipoMovimentacao.DocumentoAuxiliarVenda)
                configuracaoEmail = await _configuracaoRepositoryRead.ObterConfiguracaoEmail(idEmpresa, configuracao => configuracao.Saida.ModeloEmailDav);

            if (tipoMovimentacao == TipoMovimentacao.DocumentoAuxiliarVendaOrdemServico)
                configuracaoEmail = await _configuracaoRepositoryRead.ObterConfiguracaoEmail(idEmpresa, configuracao => configuracao.Saida.ModeloEmailDavOs);

            if (tipoMovimentacao == TipoMovimentacao.Orcamento)
                configuracaoEmail = await _configuracaoRepositoryRead.ObterConfiguracaoEmail(idEmpresa, configuracao => configuracao.Saida.ModeloEmailOrcamento);

            // Any type not listed above, or a lookup that returns nothing, ends here with an
            // exception naming the type's description.
            if (configuracaoEmail.IsNull())
                throw new Exception(string.Format("Configuração de e-mail para {0} não encontrada.", tipoMovimentacao.RetornarDescricao()));

            return configuracaoEmail;
        }

        /// <summary>
        /// Método que monta o corpo do email substituindo as tags do modelo.
        /// </summary>
        /// <param name="emailModelo">Modelo de email.</param>
        /// <param name="movimentacao">Movimentação.</param>
        private string MontarCorpoEmail(EmailModelo emailModelo, Movimentacao movimentacao)
        {
            // The date tag uses DataHoraEntradaSaida for electronic fiscal documents and
            // DataHoraEmissao for all other types.
            var documentoFiscalEletronico = movimentacao.To<DocumentoFiscalEletronico>();
            DateTime dataEmissao = documentoFiscalEletronico != null ? documentoFiscalEletronico.DataHoraEntradaSaida : movimentacao.DataHoraEmissao;

            var documentoFiscal = movimentacao.To<DocumentoFiscal>();
            // Types without a series, and a null Serie, replace the series tag with an empty
            // string instead of leaving it in the text.
            string serie = documentoFiscal?.Serie ?? string.Empty;

            var documentoAuxiliarVendaOrdemServico = movimentacao.To<DocumentoAuxiliarVendaOrdemServico>();
            // Only OS documents list their objects. For other types the sequence is empty, so the
            // products tag becomes "". With two objects described A and B it becomes "A<br />B".
            IEnumerable<ObjetoMovimentacao> objetos = documentoAuxiliarVendaOrdemServico?.Objetos ?? Enumerable.Empty<ObjetoMovimentacao>();

            decimal total = movimentacao.Total;

            // Each Replace runs on the result of the previous one, in this fixed order. Every
            // occurrence of a tag is replaced, and tags absent from the template are simply
            // skipped. The number is left-padded by ToStringLeftZero to width 9, and the total is
            // formatted with 2 decimal places.
            return emailModelo.Corpo
                .Replace(TagEmailModeloDocumentoFiscalEletronico.Destinatario.RetornarDescricao(), movimentacao.Pessoa.Nome)
                .Replace(TagEmailModeloDocumentoFiscalEletronico.Numero.RetornarDescricao(), movimentacao.Numero.ToStringLeftZero(9))
                .Replace(TagEmailModeloDocumentoFiscalEletronico.DataEmissao.RetornarDescricao(), dataEmissao.FormatarData(FormatoData.DataSimples))
                .Replace(TagEmailModeloDocumentoFiscalEletronico.Serie.RetornarDescricao(), serie)
                .Replace(TagEmailModeloDocumentoFiscalEletronico.ValorTotal.RetornarDescricao(), total.FormatarCampoValor(2, 0, false))
                .Replace(TagEmailModeloDocumentoFiscalEletronico.Produtos.RetornarDescricao(), string.Join("<br />", objetos.Select(x => x.Objeto.Descricao)));
        }

        /// <summary>
        /// Método que envia o email.
        /// </summary>
        /// <param name="configuracaoEmail">Configurações de email.</param>
        /// <param name="caminho">Anexo(s).</param>
        /// <param name="movimentacao">Movimentação.</param>
        /// <param name="destinatario">Destinatario do email.</param>
        /// <param name="corpoEmail">Corpo do email.</param>
        public async Task EnviarEmail(ConfiguracaoEmail configuracaoEmail, IEnumerable<AnexoEmail> caminho, Movimentacao movimentacao, string destinatario, string corpoEmail)
        {
            // The recipient address is passed through unchanged; no check is made here that it is
            // empty or well-formed.
            var email = destinatario;
            var factory = this.ConfigurarEnvioEmail(caminho, configuracaoEmail, email, movimentacao, corpoEmail);

            // The factory is registered as current immediately before Create is called in this
            // method. The created service is disposed when the using block ends, after Enviar has
            // completed.
            EmailServiceFactory.SetCurrent(factory);

            using (IEnvioEmailService envioEmailService = EmailServiceFactory.Create())
            {
                await envioEmailService.Enviar();
            }
        }

        /// <summary>
        /// Método que carrega as configurações para enviar o email.
        /// </summary>
        /// <param name="configuracaoEmail">Configuração para envio.</param>
        /// <param name="email">Email a enviar.</param>
        /// <param name="corpoEmail">Corpo do email.</param>
        private EnvioEmailServiceFactory ConfigurarEnvioEmail(IEnumerable<AnexoEmail> anexos, ConfiguracaoEmail configuracaoEmail, string email, Movimentacao movimentacao, string corpoEmail)
        {
            // Reads the template again from the configuration; a missing template stops the send
            // with an exception before any factory is built.
            var emailModelo = configuracaoEmail.ObterEmailModelo();

            if (emailModelo.IsNull())
                throw new Exception("Verifique as configurações de modelo de e-mail!");

            var destinatario = email;
            // When EnviarCopiaRemetente is set, the sender's own account is added as blind copy;
            // otherwise an empty address is passed.
            var copiaOculta = configuracaoEmail.EnviarCopiaRemetente ? configuracaoEmail.UsuarioEmail : string.Empty;

            // The company name is shown on the reply-to, blind-copy and sender addresses, and the
            // customer's name on the recipient. The subject comes from the template, and SMTP
            // host, port, password, SSL and certificate handling come from the configuration.
            var serviceFactory = new EnvioEmailServiceFactory()
                .SetarServidorSmtp(configuracaoEmail.ServidorSmtp)
                .SetarAssunto(emailModelo.Assunto)
                .SetarEmailRemetenteParaResposta(emailModelo.EmailParaResposta, movimentacao.Empresa.Nome)
                .SetarEmailCopiaOculta(copiaOculta, movimentacao.Empresa.Nome)
                .SetarEmailRemetente(configuracaoEmail.UsuarioEmail, movimentacao.Empresa.Nome)
                .AdicionarDestinatarios(destinatario, movimentacao.Pessoa.Nome)
                .SetarMensagem(corpoEmail)
                .SetarPorta(configuracaoEmail.PortaEmail)
                .SetarSenha(configuracaoEmail.SenhaEmail)
                .SetarUsaSsl(configuracaoEmail.UsaSsl)
                .SetarIgnorarCertificadoInvalido(configuracaoEmail.IgnorarCertificadoInvalido);

            // Attachments are added in list order after the fluent chain, and the same
            // serviceFactory instance is returned.
            foreach (var anexo in anexos)
            {
                serviceFactory.AdicionarAnexo(anexo.CaminhoArquivo, anexo.NomeArquivo);
            }

            return serviceFactory;
        }
    }
}
