/*
 * Lists the correction letters of one CT-e and lets the user add, transmit, e-mail and print them.
 * The CT-e and its reference arrive as navigation parameters in OnParametroInformado and are kept
 * in fields, so that call must come before Adicionar, EnviarEmail or Imprimir. Transmitting sends
 * the selected letter through a service channel, replaces it in the list with the returned DTO,
 * then e-mails it. E-mailing writes the event XML and a rendered PDF to disk, fills the template
 * body, and builds an SMTP sender through EnvioEmailServiceFactory. The selected letter's
 * Efetivado flag gates the actions: transmit and edit only before it is set, e-mail and print only
 * after.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.Eventos;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Email;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces.EnvioEmail;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Icones;
using Otus.Infraestrutura.Reports.Dacte.DacteRetrato;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using DevExpress.XtraReports.UI;
using Prism.Regions;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.CartasCorrecao
{
    public class
        CartaCorrecaoCTeListaViewModel : ListaEntityPersonalizado<CartaCorrecaoCTeDto, CartaCorrecaoCTeViewModel,
            IConhecimentoTransporteEletronicoModuleService,
            MelriRa.Infrastructure.Crosscutting.Module.ConhecimentoTransporteEletronico>
    {
        /// <summary>
        /// Opens typed service channels through Canal, which hands the service instance to the
        /// given delegate.
        /// </summary>
        private readonly IWService _service;
        /// <summary>
        /// Set in OnParametroInformado and copied into each new letter by Adicionar.
        /// </summary>
        private ParametroReferencia _cteReferencia;
        /// <summary>
        /// The CT-e whose letters are listed; it stays null until OnParametroInformado runs, and
        /// every e-mail and print step reads it.
        /// </summary>
        private ConhecimentoTransporteEletronicoDto _cte;

        /// <summary>
        /// The same view name is given to the base for both add and edit. Each command gets a
        /// can-execute predicate based on the selected letter.
        /// </summary>
        public CartaCorrecaoCTeListaViewModel(ISessao sessao,
            IEntityAtivos<CartaCorrecaoCTeDto, IConhecimentoTransporteEletronicoModuleService> ativos,
            IEntityInativos<CartaCorrecaoCTeDto, IConhecimentoTransporteEletronicoModuleService> inativos,
            IWService service)
            : base(sessao, "CartaCorrecaoCTeFichaView", "CartaCorrecaoCTeFichaView", ativos, inativos)
        {
            _service = service;
            TransmitirCommand = new AsyncCommand(Transmitir, PodeTransmitir);
            EnviarEmailCommand = new AsyncCommand(EnviarEmail, PodeEnviarEmail);
            ImprimirCommand = new AsyncCommand(Imprimir, PodeImprimir);
        }

        /// <summary>
        /// The loader stays visible through the e-mail step, because EnviarEmail is awaited inside
        /// the try. EnviarEmail catches its own errors, so only transmission failures reach this
        /// catch. The finally hides the loader on every path.
        /// </summary>
        private async Task Transmitir()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Transmitindo...");
                // Atualizar receives the DTO returned by the server for the selected letter's Id,
                // so the Efetivado flag shown in the list comes from the transmission result.
                Itens.Atualizar(await _service.Canal<IConhecimentoTransporteEletronicoModuleService, Task<CartaCorrecaoCTeDto>>(TransmitirCartaCorrecao));

                await EnviarEmail();
            }
            catch (Exception exception)
            {
                DialogoFactory.MostrarDialogoConfirma(exception.Message, false);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        private bool PodeTransmitir()
        {
            // Transmission is allowed only for a valid selection that is not yet Efetivado.
            return !Itens.IsNull() && Itens.SelecionadoValido && !Itens.Selecionado.Dto.Efetivado;
        }

        /// <summary>
        /// Raised again in SelecionadoOnPropertyChanged so the view re-evaluates it.
        /// </summary>
        public bool TransmitirVisivel => PodeTransmitir();

        protected async Task EnviarEmail()
        {
            try
            {
                // Stays null when the tomador has no non-empty address, which later makes
                // ObterEnvioEmailService ask the user for a recipient.
                string emailDestinatario = null;

                if (!string.IsNullOrEmpty(_cte.ObterTomador().EmailPrincipal.Endereco))
                {
                    // Addresses are joined with semicolons. A main address "a@x" plus one extra
                    // "b@y" gives "a@x;b@y; ", because the extra addresses use "; " as the
                    // separator.
                    emailDestinatario = $"{emailDestinatario}{_cte.ObterTomador().EmailPrincipal.Endereco};";
                }

                foreach (var emailsNfe in _cte.ObterTomador().EmailsNfe
                             .Where(x => !string.IsNullOrEmpty(x.Endereco)))
                {
                    emailDestinatario = $"{emailDestinatario}{emailsNfe.Endereco}; ";
                }

                // The XML name is built from a fixed prefix and the CT-e access key, so each CT-e
                // has one file name.
                var nomeArquivoXml = $"110110_{_cte.ChaveAcesso}-ret-env-cce.xml";

                var geradorArquivos = new GeradorArquivos(DadosSistema.EmpresaLogada.CpfCnpj);
                // The target folder is picked by the year and month taken from the access key, not
                // by the current date.
                var caminhoXml = Path.Combine(
                    geradorArquivos.ObterPastaImpressosXmlAnoMes(TipoDocumento.CTe,
                        geradorArquivos.ObterAnoMesPorChaveAcesso(_cte.ChaveAcesso))
                    , nomeArquivoXml);

                // The XML is fetched by the CT-e access key, then written to disk so it can be
                // attached by path.
                var xml = await _service.Canal<IConhecimentoTransporteEletronicoModuleService, Task<string>>(x => x.ObterXmlCartaCorrecaoAsync(_cte.ChaveAcesso));
                HelperXml.CriarArquivoXml(xml, caminhoXml);

                // The CT-e number is formatted with D8, so 123 becomes "00000123" in the PDF name.
                var nomeArquivo = $"CC-e {Itens.Selecionado.Dto.Sequencia} do CT-e {_cte.Numero:D8}.pdf";
                var caminhoPdf = Path.Combine(
                    geradorArquivos.ObterPastaImpressosPdfAnoMes(TipoDocumento.CTe,
                        geradorArquivos.ObterAnoMesPorChaveAcesso(_cte.ChaveAcesso))
                    , nomeArquivo);

                // The XML is deserialized into ProcEventoCTe to feed the report, which is exported
                // to the PDF path used as the second attachment.
                var relatorioCce = new RelatorioCartaCorrecaoCTe(
                    HelperXml.StringXmlToObject(xml, typeof(ProcEventoCTe)) as ProcEventoCTe);
                relatorioCce.Processar().ExportToPdf(caminhoPdf);

                var anexos = new List<AnexoEmail>
                {
                    new AnexoEmail(caminhoXml, nomeArquivoXml),
                    new AnexoEmail(caminhoPdf, nomeArquivo)
                };

                // The configuration is fetched on every send, and ProcessarCorpoEmailCce then
                // changes its template body in place before the message is built.
                var configuracaoEmail = await _service.Canal<IConfiguracaoModuleService, Task<ConfiguracaoEmailDto>>(x => x.ObterConfiguracaoEmailCceAsync());
                ProcessarCorpoEmailCce(configuracaoEmail);
                await EnviarEmail(configuracaoEmail, anexos, emailDestinatario);
            }
            catch (Exception exception)
            {
                // Errors are shown in a dialog and not rethrown, so Transmitir's catch does not
                // see them.
                DialogoFactory.MostrarDialogoConfirma(exception.Message, false);
            }
        }

        /// <summary>
        /// Replaces each template tag with data from the tomador, the CT-e and the selected letter.
        /// The result is written back into configuracaoEmail.ModeloEmail.Corpo, which
        /// ObterEnvioEmailService later reads.
        /// </summary>
        void ProcessarCorpoEmailCce(ConfiguracaoEmailDto configuracaoEmail)
        {
            configuracaoEmail.ModeloEmail.Corpo = configuracaoEmail.ModeloEmail.Corpo.Replace(
                HelperEnum.RetornarDescricao(TagEmailModeloDocumentoFiscalEletronico.Cliente),
                    _cte.ObterTomador().Nome)
                .Replace(TagEmailModeloDocumentoFiscalEletronico.NumeroNfce.RetornarDescricao(),
                    _cte.Numero.ToStringLeftZero(9))
                .Replace(TagEmailModeloDocumentoFiscalEletronico.Emissao.RetornarDescricao(),
                    _cte.DataHoraEmissao.FormatarData(FormatoData.DDMMYYYY))
                .Replace(TagEmailModeloDocumentoFiscalEletronico.Serie.RetornarDescricao(),
                    _cte.Serie)
                .Replace(TagEmailModeloDocumentoFiscalEletronico.Valor.RetornarDescricao(),
                    _cte.ValorPrestacaoServico.FormatarCampoValor())
                .Replace(TagEmailModeloCce.Sequencia.RetornarDescricao(),
                    Itens.Selecionado.Dto.ToText)
                .Replace(TagEmailModeloCce.NumeroProtocolo.RetornarDescricao(), 
                    Itens.Selecionado.Dto.Protocolo);
        }

        /// <summary>
        /// The configured sender is installed as the factory's current service before Create is
        /// called. The refusals thrown by ObterEnvioEmailService also arrive here and are shown as
        /// dialog messages.
        /// </summary>
        public async Task EnviarEmail(ConfiguracaoEmailDto configuracaoEmail, IEnumerable<AnexoEmail> anexos,
            string emailDestinatario)
        {
            IEnvioEmailService serviceEmail = null;
            try
            {
                EmailServiceFactory.SetCurrent(ObterEnvioEmailService(anexos, configuracaoEmail, emailDestinatario));

                serviceEmail = EmailServiceFactory.Create();

                await serviceEmail.Enviar();

                DialogoFactory.MostrarDialogoConfirma("E-mail enviado com sucesso!", false);
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message, false);
            }
            finally
            {
                // Only a created service is disposed. If ObterEnvioEmailService throws,
                // serviceEmail is still null.
                serviceEmail?.Dispose();
            }
        }

        EnvioEmailServiceFactory ObterEnvioEmailService(IEnumerable<AnexoEmail> anexos,
            ConfiguracaoEmailDto configuracaoEmail, string emailDestinatario)
        {
            // A null-object template stops the send before any dialog or SMTP setup.
            if (configuracaoEmail.ModeloEmail.Is<EmailModeloDtoNull>())
            {
                throw new Exception("Verifique as configurações de modelo de e-mail!");
            }

            // The sender's own address is added as a blind copy only when EnviarCopiaRemetente is
            // set; otherwise an empty string is passed.
            var emailCopiaOculta = configuracaoEmail.EnviarCopiaRemetente
                ? configuracaoEmail.UsuarioEmail
                : string.Empty;
            var email = new MelriRa.Infrastructure.Crosscutting.Mvvm.Email().ComAssunto(configuracaoEmail.ModeloEmail.Assunto)
                .ComCorpo(configuracaoEmail.ModeloEmail.Corpo)
                .ComEmailResposta(configuracaoEmail.ModeloEmail.EmailParaResposta)
                .ComEmailDestinatario(emailDestinatario)
                .ComAnexos(new Lista<AnexoEmail>(anexos));
            
            // The e-mail dialog opens when automatic sending is off or there is no recipient. The
            // user can edit the message and recipients there.
            if (!configuracaoEmail.EnviarEmailAutomaticamente ||
                 emailDestinatario.IsEmpty())
            {
                // Any result other than OK cancels the send by throwing. The caller shows the
                // exception message.
                if (DialogoFactory.MostrarDialogoEmail(ref emailDestinatario, email, new
                    EnviarEmail(), false, false, false) != MessageBoxResult.OK)
                {
                    throw new Exception("O e-mail não será enviado.");
                }

                // The recipient is checked again after the dialog, because the user may have
                // cleared it.
                if (email.EmailDestinatario.IsNullOrEmpty())
                {
                    throw new Exception("O e-mail não será enviado. Destinatário não informado.");
                }
            }

            // The recipients and body come from the email object, so any edits made in the dialog
            // are what gets sent.
            var envioEmail = new EnvioEmailServiceFactory()
                .SetarServidorSmtp(configuracaoEmail.ServidorSmtp)
                .SetarAssunto(email.Assunto)
                .SetarEmailCopiaOculta(emailCopiaOculta, DadosSistema.EmpresaLogada.Nome)
                .SetarEmailRemetenteParaResposta(email.EmailResposta, DadosSistema.EmpresaLogada.Nome)
                .SetarEmailRemetente(configuracaoEmail.UsuarioEmail, DadosSistema.EmpresaLogada.Nome)
                .AdicionarDestinatarios(email.EmailDestinatario, email.EmailDestinatario)
                .SetarMensagem(email.Corpo)
                .SetarPorta(configuracaoEmail.PortaEmail)
                .SetarSenha(configuracaoEmail.SenhaEmail)
                .SetarUsaSsl(configuracaoEmail.UsaSsl)
                .SetarIgnorarCertificadoInvalido(configuracaoEmail.IgnorarCertificadoInvalido);

            // Null attachment entries are skipped.
            foreach(var anexoEmail in email.Anexos.Itens.Where(x=> x.IsNotNull()))
                envioEmail.AdicionarAnexo(anexoEmail.CaminhoArquivo, anexoEmail.NomeArquivo);

            return envioEmail;
        }

        bool PodeEnviarEmail()
        {
            // E-mail is offered only for letters already Efetivado.
            return Itens.IsNotNull() && Itens.SelecionadoValido && Itens.Selecionado.Dto.Efetivado;
        }
        public bool EnviarEmailVisivel => PodeEnviarEmail();

        private async Task Imprimir()
        {
            try
            {
                // The XML is looked up by the CT-e access key alone; the selected letter's
                // sequence is not passed.
                var xml = await _service.Canal<IConhecimentoTransporteEletronicoModuleService, Task<string>>(x => x.ObterXmlCartaCorrecaoAsync(_cte.ChaveAcesso));
                var processo = new RelatorioCartaCorrecaoCTe(HelperXml.StringXmlToObject(xml, typeof(ProcEventoCTe)) as ProcEventoCTe);
                // Shows a modal preview of the report instead of writing a PDF to disk.
                processo.Processar().ShowPreviewDialog();
            }
            catch (Exception exception)
            {
                exception.ShowLastException("", false, false);
            }
        }

        bool PodeImprimir()
        {
            // Printing needs an Efetivado letter, the same rule as e-mail.
            return !Itens.IsNull() && Itens.SelecionadoValido && Itens.Selecionado.Dto.Efetivado;
        }

        public override bool PodeEditar()
        {
            // The Efetivado check runs only when base.PodeEditar returns true, because &&
            // short-circuits. Once a letter is Efetivado it can no longer be edited.
            return base.PodeEditar() && !Itens.Selecionado.Dto.Efetivado;
        }

        protected override void SelecionadoOnPropertyChanged(object sender,
            PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Visibility notifications are raised after the base handler, so they follow the new
            // selection state. No notification is raised for printing.
            base.SelecionadoOnPropertyChanged(sender, propertyChangedEventArgs);
            RaisePropertyChanged(() => TransmitirVisivel);
            RaisePropertyChanged(() => EnviarEmailVisivel);
        }

        protected override void Adicionar()
        {
            // Opens the form with a new letter that already carries the reference and the IsCteOs
            // flag of the current CT-e. NavegacaoCallBack runs when navigation finishes.
            Navegar(ViewAdicionarFicha, NavegacaoCallBack, new NavigationParameters
            {
                {
                    nameof(CartaCorrecaoCTeViewModel),
                    new CartaCorrecaoCTeViewModel(new CartaCorrecaoCTeDto
                    {
                        CTeReferencia = _cteReferencia.Referencia,
                        IsCteOs = _cte.IsCteOutrosServicos
                    })
                }
            });
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // Both fields are set before the base handler runs, so anything the base triggers
            // already sees them. A missing or wrongly typed entry leaves the field null because of
            // the as cast.
            _cteReferencia = navigationParameters["ParametroReferencia"] as ParametroReferencia;
            _cte = navigationParameters["ConhecimentoTransporteEletronicoDto"] as ConhecimentoTransporteEletronicoDto;
            base.OnParametroInformado(sender, navigationParameters);
        }

        /// <summary>
        /// The commands are created in the constructor. Their setters are public.
        /// </summary>
        public System.Windows.Input.ICommand TransmitirCommand { get; set; }
        public System.Windows.Input.ICommand EnviarEmailCommand { get; set; }
        public System.Windows.Input.ICommand ImprimirCommand { get; set; }

        /// <summary>
        /// Passed as the delegate to Canal in Transmitir, and sends the selected letter's Id.
        /// </summary>
        private Task<CartaCorrecaoCTeDto> TransmitirCartaCorrecao(IConhecimentoTransporteEletronicoModuleService service)
        {
            return service.TransmitirCCeCTeAsync(Itens.ObterDtoItemSelecionado().Id);
        }

        void NavegacaoCallBack(NavigationResult navigationResult)
        {
            // The list is put into add state only when Result is true; false and null leave it
            // unchanged.
            if (navigationResult.Result == true)
            {
                Itens.Estado.AlterarAdicao();
            }
        }
    }
}
