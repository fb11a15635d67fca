/*
 * Drives a mailing screen that sends either e-mails or WhatsApp messages to the people returned
 * for a chosen month and segmentation type. ProjectedAsViewModel builds the month and channel
 * lists. Switching channel toggles which template panel is visible and clears the chosen template,
 * its fields and the attachments. The e-mail path fetches SMTP settings and recipients, then sends
 * one message per person through the public EnviarEmail overload, which builds a sender with
 * ObterEnvioEmailService and counts successes in a shared field. The WhatsApp path reads at most
 * one attachment into Base64, picks a media type from its extension and queues one share record
 * per person with a phone number. Both paths end by listing skipped names and reporting a count.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo;
using MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo;
using MelriRa.Application.Main.Dto.Cadastros.TipoSegmentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Email;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Exception;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail;
using Otus.Infraestrutura.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.RelacionamentoClientes.ViewModels.MalaDireta
{
    /// <summary>
    /// Passes the template DTO to the MalaDiretaBase constructor. AtualizarDto below defers to the
    /// base only for EmailModeloDto values.
    /// </summary>
    public class MalaDiretaSegmentacaoPessoaViewModel : MalaDiretaBase
    {
        #region Campos

        /// <summary>
        /// Service gateway taken from DadosSistema.GetService() and used through Canal calls for
        /// the configuration and recipient lookups. The WhatsApp loop obtains its own gateway
        /// through a separate GetService call.
        /// </summary>
        private readonly IWService _service;
        /// <summary>
        /// Holds the sender created for the current recipient. It is replaced on every call of the
        /// public EnviarEmail overload and disposed in that overload's finally block.
        /// </summary>
        private MelriRa.Infrastructure.Crosscutting.Interfaces.EnvioEmail.IEnvioEmailService _envioEmailService;

        // métricas do loop de envio (somadas a cada item enviado)
        private int _quantidadeDeEmailsEnviadosComSucesso;

        #endregion

        #region Construtores

        /// <summary>
        /// Commands are wired here, but the lists they read (Anexos, MesSegmentacao, OpcoesDeEnvio)
        /// are only created in ProjectedAsViewModel, so the commands rely on that method having run
        /// first.
        /// </summary>
        public MalaDiretaSegmentacaoPessoaViewModel(EmailModeloDto dto) : base(dto)
        {
            _service = DadosSistema.GetService();
            CarregarAnexoCommand = new DelegateCommand(CarregarAnexo, PodeCarregarAnexo);
            RemoverAnexoCommand = new DelegateCommand<object>(RemoverItemLista);
            RemoverTipoCommand = new DelegateCommand(RemoverTipo);
            // Both send commands have a can-execute predicate: e-mail needs a non-blank subject,
            // and WhatsApp needs a non-blank message.
            EnviarEmailCommand = new AsyncCommand(EnviarEmail, PodeEnviarEmail);
            EnviarMensagemCommand = new AsyncCommand(EnviarMensagem, PodeEnviarMensagem);
        }

        #endregion

        #region Propriedades
        /// <summary>
        /// Opens the "TipoSegmentacaoListaView" picker and stores the chosen segmentation in Tipo.
        /// A new parameter object is built on each read of the property.
        /// </summary>
        public virtual SelecaoCommandParameter<TipoSegmentacaoDto> TipoCommandParameter =>
            new SelecaoCommandParameter<TipoSegmentacaoDto>("TipoSegmentacaoListaView", tipoSegmentacao => Tipo = tipoSegmentacao, true);

        /// <summary>
        /// Segmentation filter whose Id goes to the recipient lookup. A null Tipo sends a null Id,
        /// and RemoverTipo replaces the value with a TipoSegmentacaoDtoNull rather than null.
        /// </summary>
        public TipoSegmentacaoDto Tipo
        {
            get => GetProperty(() => Tipo);
            set => SetProperty(() => Tipo, value);
        }

        /// <summary>
        /// Channel choices built in ProjectedAsViewModel, where code 1 is e-mail and code 2 is
        /// WhatsApp. Selection changes are handled by OpcoesDeEnvioOnAlterouItemSelecionadoEvent.
        /// </summary>
        public Lista<CodigoDescricaoDto> OpcoesDeEnvio
        {
            get => GetProperty(() => OpcoesDeEnvio);
            set => SetProperty(() => OpcoesDeEnvio, value);
        }

        public Lista<PessoaMalaDiretaDto> Itens
        {
            get => GetProperty(() => Itens);
            set => SetProperty(() => Itens, value);
        }

        public Lista<CodigoDescricaoDto> MesSegmentacao
        {
            get => GetProperty(() => MesSegmentacao);
            set => SetProperty(() => MesSegmentacao, value);
        }

        /// <summary>
        /// Chosen e-mail template. Its setter also raises ModeloInformado, EmailVisivel and
        /// MensagemVisivel, because those computed properties have no storage of their own to
        /// notify from.
        /// </summary>
        public EmailModeloDto Modelo
        {
            get => GetProperty(() => Modelo);
            set => SetProperty(() => Modelo, value,
                () => RaisePropertiesChanged(() => ModeloInformado, () => EmailVisivel, () => MensagemVisivel));
        }
        #region MODELO E-MAIL

        public string EmailParaResposta
        {
            get => GetProperty(() => EmailParaResposta);
            set => SetProperty(() => EmailParaResposta, value);
        }

        public string Assunto
        {
            get => GetProperty(() => Assunto);
            set => SetProperty(() => Assunto, value);
        }

        public string CorpoEmail
        {
            get => GetProperty(() => CorpoEmail);
            set => SetProperty(() => CorpoEmail, value);
        }
        /// <summary>
        /// Attachments chosen by the user. For e-mail, every non-null entry is attached to each
        /// message; for WhatsApp, only the first non-null entry is sent.
        /// </summary>
        public Lista<AnexoEmail> Anexos
        {
            get => GetProperty(() => Anexos);
            set => SetProperty(() => Anexos, value);
        }

        /// <summary>
        /// Template picker for e-mail. Modelo is assigned last so that its setter's notifications
        /// refresh ModeloInformado and panel visibility after DescricaoModelo already holds the new
        /// description.
        /// </summary>
        public ISelecaoCommandParameter ModeloEmailCommandParameter =>
            new SelecaoCommandParameter<EmailModeloDto>("EmailModeloListaView", modelo =>
            {
                DescricaoModelo = modelo.Descricao;
                EmailParaResposta = modelo.EmailParaResposta;
                Assunto = modelo.Assunto;
                CorpoEmail = modelo.Corpo;
                Modelo = modelo;
            }, true);

        /// <summary>
        /// Shared by both template types. Its emptiness drives ModeloInformado, so both pickers
        /// write it before setting their template object.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Modelo' é obrigatório.")]
        public string DescricaoModelo
        {
            get => GetProperty(() => DescricaoModelo);
            set => SetProperty(() => DescricaoModelo, value);
        }

        public bool ModeloInformado => !string.IsNullOrEmpty(DescricaoModelo);
        #endregion
        #region MODELO MENSAGEM WHATSAPP
        /// <summary>
        /// WhatsApp counterpart of the e-mail picker. It copies only the description and message
        /// text, then sets ModeloWhatsApp last for the same notification reason.
        /// </summary>
        public ISelecaoCommandParameter ModeloMensagemCommandParameter =>
            new SelecaoCommandParameter<MensagemWhatsappModeloDto>("MensagemWhatsappModeloListaView", modelo =>
            {
                DescricaoModelo = modelo.Descricao;
                Mensagem = modelo.Mensagem;
                ModeloWhatsApp = modelo;
            }, true);

        /// <summary>
        /// Text sent in every WhatsApp record. A blank value disables EnviarMensagemCommand.
        /// </summary>
        public string Mensagem
        {
            get => GetProperty(() => Mensagem);
            set => SetProperty(() => Mensagem, value);
        }

        public MensagemWhatsappModeloDto ModeloWhatsApp
        {
            get => GetProperty(() => ModeloWhatsApp);
            set => SetProperty(() => ModeloWhatsApp, value,
                () => RaisePropertiesChanged(() => ModeloInformado, () => EmailVisivel, () => MensagemVisivel));
        }
        #endregion

        #endregion

        #region Métodos
        /// <summary>
        /// In WhatsApp mode only one attachment may be loaded, since the send path uses just the
        /// first, so the command is disabled once Anexos has any item. In e-mail mode it stays
        /// enabled.
        /// </summary>
        public bool PodeCarregarAnexo()
        {
            return !ModeloMensagemVisivel || Anexos.Itens.Count == 0;
        }
        /// <summary>
        /// Shows a WinForms file dialog, and cancelling leaves Anexos unchanged. Both the full path
        /// and the bare file name are stored; the path is read later, when sending.
        /// </summary>
        private void CarregarAnexo()
        {
            System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog
            {
                FileName = string.Empty,
                Title = "Selecione um anexo"
            };
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            AnexoEmail anexoEmail = new AnexoEmail(dialog.FileName, dialog.SafeFileName);
            AdicionarAnexo(anexoEmail);
        }
        public bool ModeloEmailVisivel { get => GetProperty(() => ModeloEmailVisivel); set => SetProperty(() => ModeloEmailVisivel, value); }
        /// <summary>
        /// Example: with the e-mail channel selected but no template picked yet, ModeloEmailVisivel
        /// is true and ModeloInformado is false, so EmailVisivel is false.
        /// </summary>
        public bool EmailVisivel => ModeloEmailVisivel && ModeloInformado;
        public bool MensagemVisivel => ModeloMensagemVisivel && ModeloInformado;
        public bool ModeloMensagemVisivel { get => GetProperty(() => ModeloMensagemVisivel); set => SetProperty(() => ModeloMensagemVisivel, value); }
        public void AdicionarAnexo(AnexoEmail anexo)
        {
            Anexos.Adicionar(anexo);
        }
        /// <summary>
        /// Bound to the remove button. The parameter is cast with as, so a non-AnexoEmail argument
        /// reaches Remover as null.
        /// </summary>
        protected void RemoverItemLista(object obj)
        {
            Anexos.Remover(obj as AnexoEmail);
        }
        private void RemoverTipo()
        {
            Tipo = new TipoSegmentacaoDtoNull();
        }
        /// <summary>
        /// A subject is the only gate here. The template, SMTP settings and recipients are checked
        /// only when sending.
        /// </summary>
        private bool PodeEnviarEmail()
        {
            return !string.IsNullOrWhiteSpace(Assunto);
        }
        /// <summary>
        /// E-mail send flow. The shared counter is reset first because the overload increments it
        /// for each successful message.
        /// </summary>
        private async Task EnviarEmail()
        {
            try
            {
                _quantidadeDeEmailsEnviadosComSucesso = 0;
                LoaderProcessoService.MostrarLoader("Enviando e-mail...");
                // Settings come from the configuration service, but the template actually sent is
                // rebuilt from the on-screen fields. Edits to the subject, reply address or body
                // made after picking the template therefore take effect.
                var configuracaoEmail = ObterConfiguracoesEmail();
                configuracaoEmail.ModeloEmail = new EmailModeloDto
                {
                    Descricao = Modelo.Descricao,
                    EmailParaResposta = EmailParaResposta,
                    Assunto = Assunto,
                    Corpo = CorpoEmail,
                    ToText = Modelo.ToText,
                };

                var pessoas = await ObterPessoaMalaDiretaSegmentacao(MesSegmentacao.ItemSelecionado.Codigo, Tipo?.Id, 1);
                // Thrown inside the try, so it ends in the catch below with the recipients already
                // fetched and nothing sent.
                if (string.IsNullOrEmpty(configuracaoEmail.ServidorSmtp))  throw new Exception("Acesse Configurações/Auxiliar para configurar os dados do servidor de envio de e-mail.");

                List<string> semEmailNoCadastro = new List<string>();
                foreach (var pessoa in pessoas)
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        // People without an e-mail address are collected by name and reported
                        // after the loop instead of stopping it.
                        if (string.IsNullOrEmpty(pessoa.Email))
                        {
                            semEmailNoCadastro.Add(pessoa.Nome);
                            continue;
                        }
                        await EnviarEmail(configuracaoEmail, DadosEmail.Criar()
                            .ComNomeEmpresa(DadosSistema.EmpresaLogada.Nome)
                            .ComNomePessoa(pessoa.Nome)
                            .ComEmailPessoa(pessoa.Email)
                            .Build());
                        // Checked after each send. If the counter is still zero, the first
                        // attempted message failed (the overload already showed its error), and
                        // the method returns with no further sends and no summary dialogs. Once
                        // one message has succeeded, later failures no longer stop the loop.
                        if (_quantidadeDeEmailsEnviadosComSucesso == 0) return;
                    }
                }
                // Names are appended one per line after the header. For example, two names give
                // the header, a newline, then each name followed by Environment.NewLine. The
                // wording differs only between one name and several.
                if (semEmailNoCadastro.Count > 0)
                {
                    if (semEmailNoCadastro.Count == 1)
                    {
                        DialogoFactory.MostrarDialogoConfirma(semEmailNoCadastro.Aggregate(@"Não foi" +
                                                                                           " possível enviar para o seguinte destinatário, pois está sem endereço de e-mail principal: " +
                                                                                           "\n", (current, s) => current + s + Environment.NewLine), false,
                            HorizontalAlignment.Center);
                    }
                    else
                    {
                        DialogoFactory.MostrarDialogoConfirma(semEmailNoCadastro.Aggregate(@"Não foi" +
                                                                                           " possível enviar e-mail para os seguintes destinatários, pois estão sem endereço de e-mail principal: " +
                                                                                           "\n", (current, s) => current + s + Environment.NewLine), false,
                            HorizontalAlignment.Center);
                    }
                }

                // The summary uses the counter: 1 gives the singular text, and 3 gives "... para 3
                // destinatários.".
                if (_quantidadeDeEmailsEnviadosComSucesso > 0)
                {
                    DialogoFactory.MostrarDialogoConfirma(
                        _quantidadeDeEmailsEnviadosComSucesso == 1
                            ? "E-mail enviado com sucesso."
                            : $"E-mail enviado com sucesso para {_quantidadeDeEmailsEnviadosComSucesso} destinatários.", false,
                        HorizontalAlignment.Center);
                }
            }
            catch (Exception ex)
            {
                // Shows any exception not handled inside the overload, such as the SMTP check
                // above or a failing lookup. The finally block hides the loader on every exit,
                // including the early return in the loop.
                HelperException.ShowLastException(ex);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Synchronous call through the service channel that returns the e-mail configuration DTO.
        /// </summary>
        private ConfiguracaoEmailDto ObterConfiguracoesEmail()
        {
            return _service.Canal<IConfiguracaoModuleService,ConfiguracaoEmailDto>(x => x.ObterConfiguracaoEmail());
        }
        
        /// <summary>
        /// Returns the service's task directly, so the caller awaits the remote lookup itself.
        /// </summary>
        private Task<IEnumerable<PessoaMalaDiretaDto>> ObterPessoaMalaDiretaSegmentacao(int mes, string idTipoSegmentacao, int ordenacao)
        {
            return _service.Canal<IRelacionamentoClienteModuleService, Task<IEnumerable<PessoaMalaDiretaDto>>>(service => service.ObterPessoaMalaDiretaSegmentacao(mes, idTipoSegmentacao, ordenacao));
        }
        /// <summary>
        /// Sends one message. It stores the configured factory as current in EmailServiceFactory,
        /// creates the sender from it and awaits Enviar. The shared success counter is incremented
        /// only when no exception occurs.
        /// </summary>
        public async Task EnviarEmail(ConfiguracaoEmailDto configuracaoEmail, DadosEmail dadosEmail)
        {
            try
            {
                EmailServiceFactory.SetCurrent(ObterEnvioEmailService(configuracaoEmail, dadosEmail));
                _envioEmailService = EmailServiceFactory.Create();
                await _envioEmailService.Enviar();
                _quantidadeDeEmailsEnviadosComSucesso++;
            }
            catch (Exception e)
            {
                // Failures are reported per message and swallowed, so the caller sees them only
                // through the unchanged counter.
                DialogoFactory.MostrarDialogoConfirma(e.Message, false, HorizontalAlignment.Center);
            }
            finally
            {
                // Null-conditional because the field stays null until Create has succeeded at
                // least once.
                _envioEmailService?.Dispose();
            }
        }
        /// <summary>
        /// Builds a fully configured factory for a single recipient. It throws when the template is
        /// the null-object type, and the caller's catch turns that into a dialog.
        /// </summary>
        private EnvioEmailServiceFactory ObterEnvioEmailService(ConfiguracaoEmailDto configuracaoEmail, DadosEmail dadosEmail)
        {
            if (HelperObject.Is<EmailModeloDtoNull>(configuracaoEmail.ModeloEmail))
            {
                throw new Exception("Verifique as configurações de modelo de e-mail!");
            }
            // When copying the sender is enabled, the SMTP user address is sent as blind copy.
            // Otherwise an empty address is passed.
            var ehParaCopiarOEmailRemetente = configuracaoEmail.EnviarCopiaRemetente
                ? configuracaoEmail.UsuarioEmail
                : string.Empty;

            // Reply-to, blind copy and sender all carry the company name as display name. The SMTP
            // user is both the sender and the copied address.
            var envioEmailServiceFactory = new EnvioEmailServiceFactory()
                                            .SetarServidorSmtp(configuracaoEmail.ServidorSmtp)
                                            .SetarAssunto(configuracaoEmail.ModeloEmail.Assunto)
                                            .SetarEmailRemetenteParaResposta(configuracaoEmail.ModeloEmail.EmailParaResposta, dadosEmail.NomeEmpresa)
                                            .SetarEmailCopiaOculta(ehParaCopiarOEmailRemetente, dadosEmail.NomeEmpresa)
                                            .SetarEmailRemetente(configuracaoEmail.UsuarioEmail, dadosEmail.NomeEmpresa)
                                            .AdicionarDestinatarios(dadosEmail.EmailPessoa, dadosEmail.NomePessoa)
                                            .SetarMensagem(configuracaoEmail.ModeloEmail.Corpo)
                                            .SetarPorta(configuracaoEmail.PortaEmail)
                                            .SetarSenha(configuracaoEmail.SenhaEmail)
                                            .SetarUsaSsl(configuracaoEmail.UsaSsl)
                                            .SetarIgnorarCertificadoInvalido(configuracaoEmail.IgnorarCertificadoInvalido);
            
            // Null entries in Anexos are skipped, and every other attachment is added to each
            // recipient's message.
            foreach (var anexoEmail in Anexos.Itens.Where(x=>HelperObject.IsNotNull(x)))
            {
                envioEmailServiceFactory.AdicionarAnexo(anexoEmail.CaminhoArquivo, anexoEmail.NomeArquivo);
            }
            return envioEmailServiceFactory;
        }
        private bool PodeEnviarMensagem() =>
            !string.IsNullOrWhiteSpace(Mensagem);
        /// <summary>
        /// WhatsApp flow. It queues records through the service rather than sending them directly,
        /// which is why the summary says "agendada".
        /// </summary>
        private async Task EnviarMensagem()
        {
            try
            {
                // Checked before the loader is shown. The finally block still calls EsconderLoader
                // on this early return.
                if (!DadosSistema.WhatsAppConfigurado)
                {
                    DialogoFactory.MostrarDialogoConfirma(
                        "Informe o IP ou nome do servidor WhatsApp (WD Connect) em Configurações > Auxiliares para enviar mensagens pelo WhatsApp.",
                        false, HorizontalAlignment.Center);
                    return;
                }

                LoaderProcessoService.MostrarLoader("Enviando mensagens...");

                int quantidadeDeMensagensAgendadasComSucesso = 0;
                var pessoas = await ObterPessoaMalaDiretaSegmentacao(MesSegmentacao.ItemSelecionado.Codigo, Tipo?.Id, 1);
                // Unlike the e-mail path, an empty result is reported here, before any attachment
                // is read.
                if (!pessoas.Any())
                {
                    DialogoFactory.MostrarDialogoConfirma("Nenhum registro localizado", false, HorizontalAlignment.Center);
                    return;
                }

                List<string> semTelefoneNoCadastro = new List<string>();
                // Only the first non-null attachment is used, for every recipient. The file is
                // read and Base64-encoded once, before the loop.
                var anexoLocal = Anexos.Itens.FirstOrDefault(x => HelperObject.IsNotNull(x));
                string nomeArquivo = null;
                string base64Arquivo = null;
                TipoMidiaWhatsApp tipoMidia = TipoMidiaWhatsApp.Documento;
                if (anexoLocal != null)
                {
                    nomeArquivo = anexoLocal.NomeArquivo;
                    base64Arquivo = Convert.ToBase64String(
                        System.IO.File.ReadAllBytes(anexoLocal.CaminhoArquivo));
                    // The extension, compared in lower case, decides the media type. "Foto.PNG"
                    // gives ".png" and Imagem, while ".pdf" or no extension keeps the default
                    // Documento.
                    switch (System.IO.Path.GetExtension(anexoLocal.NomeArquivo)?.ToLower())
                    {
                        case ".jpg":
                        case ".jpeg":
                        case ".png":
                        case ".gif":
                        case ".webp":
                            tipoMidia = TipoMidiaWhatsApp.Imagem;
                            break;
                        case ".mp3":
                        case ".ogg":
                        case ".aac":
                        case ".m4a":
                            tipoMidia = TipoMidiaWhatsApp.Audio;
                            break;
                        case ".mp4":
                        case ".avi":
                        case ".mov":
                        case ".mkv":
                            tipoMidia = TipoMidiaWhatsApp.Video;
                            break;
                    }
                }

                foreach (var item in pessoas)
                {
                    // Phone fallback order is WhatsApp, then Celular, then Telefone. For example,
                    // an empty WhatsApp and a filled Celular sends to the Celular number.
                    var telefoneEnvioMensagem = !string.IsNullOrEmpty(item.WhatsApp)
                        ? item.WhatsApp
                        : (!string.IsNullOrEmpty(item.Celular) ? item.Celular : item.Telefone);
                    if (string.IsNullOrEmpty(telefoneEnvioMensagem))
                    {
                        semTelefoneNoCadastro.Add(item.Nome);
                        continue;
                    }
                    // Each record carries the person reference, the message, the company CpfCnpj
                    // and the same attachment data. ToStringEmptyWhenNull turns null strings into
                    // empty ones, so with no attachment the records carry an empty name and Base64
                    // with TipoMidia Documento.
                    DadosSistema.GetService().Canal<ICompartilhamentoWhatsAppModuleService>(service =>
                    {
                        service.AdicionarAsync(new MelriRa.Application.Main.Dto.Auxiliares.CompartilhamentosWhatsApp.CompartilhamentoWhatsAppDto
                        {
                            PessoaReferencia = item.PessoaReferencia.ToStringEmptyWhenNull(),
                            TipoMensagem = TipoMensagemWhatsApp.Mala,
                            Telefone = telefoneEnvioMensagem.ToStringEmptyWhenNull(),
                            Mensagem = Mensagem.ToStringEmptyWhenNull(),
                            CpfCnpjEmitente = DadosSistema.EmpresaLogada.CpfCnpj.ToStringEmptyWhenNull(),
                            NomeArquivo = nomeArquivo.ToStringEmptyWhenNull(),
                            Base64Arquivo = base64Arquivo.ToStringEmptyWhenNull(),
                            TipoMidia = tipoMidia
                        });
                    });
                    // Counted once the record has been handed to the channel call.
                    quantidadeDeMensagensAgendadasComSucesso++;
                }

                // Same name list and singular/plural wording as the e-mail path, here for a
                // missing phone number.
                if (semTelefoneNoCadastro.Count > 0)
                {
                    if (semTelefoneNoCadastro.Count == 1)
                    {
                        DialogoFactory.MostrarDialogoConfirma(semTelefoneNoCadastro.Aggregate(@"Não" +
                                                                                              " foi possível enviar para o seguinte destinatário, pois está sem telefone no cadastro: " +
                                                                                              "\n", (current, s) => current + s + Environment.NewLine), false,
                            HorizontalAlignment.Center);
                    }
                    else
                    {
                        DialogoFactory.MostrarDialogoConfirma(semTelefoneNoCadastro.Aggregate(@"" +
                                                                                              "Não foi possível enviar mensagem para os seguintes destinatários, pois estão sem telefone no cadastro: " +
                                                                                              "\n", (current, s) => current + s + Environment.NewLine), false,
                            HorizontalAlignment.Center);
                    }
                }

                if (quantidadeDeMensagensAgendadasComSucesso > 0)
                {
                    DialogoFactory.MostrarDialogoConfirma(
                        quantidadeDeMensagensAgendadasComSucesso == 1
                            ? "Mensagem agendada para envio com sucesso."
                            : $"Mensagens agendadas para envio com sucesso para {quantidadeDeMensagensAgendadasComSucesso} destinatários.",
                        false,
                        HorizontalAlignment.Center);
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
        #endregion

        #region Eventos

        /// <summary>
        /// Builds the month filter, the channel options and an empty attachment list.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            // The pt-BR MonthGenitiveNames array has 13 entries, the last one empty, so Take(12)
            // below keeps January to December with codes 1 to 12. Title casing uses the current
            // culture, not pt-BR.
            var meses = new CultureInfo("pt-BR").DateTimeFormat.MonthGenitiveNames
                .Select((t, i) => new CodigoDescricaoDto {Codigo = i + 1, Descricao = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(t)}).ToList();
            MesSegmentacao = new Lista<CodigoDescricaoDto>();
            MesSegmentacao.Adicionar(new CodigoDescricaoDto { Codigo = 0, Descricao = "Todos" });
            MesSegmentacao.Adicionar(meses.Take(12));
            MesSegmentacao.PosicionarNoPrimeiro();

            OpcoesDeEnvio = new Lista<CodigoDescricaoDto>();
            OpcoesDeEnvio.Adicionar(new CodigoDescricaoDto { Codigo = 1, Descricao = "E-mail" });
            OpcoesDeEnvio.Adicionar(new CodigoDescricaoDto { Codigo = 2, Descricao = "WhatsApp" });
            OpcoesDeEnvio.AlterouItemSelecionadoEvent += OpcoesDeEnvioOnAlterouItemSelecionadoEvent;
            // Selecting the first option makes e-mail the starting channel.
            OpcoesDeEnvio.PosicionarNoPrimeiro();

            Anexos = new Lista<AnexoEmail>();
        }

        /// <summary>
        /// Codes other than 1 and 2 leave both visibility flags unchanged but still clear the form.
        /// </summary>
        private void OpcoesDeEnvioOnAlterouItemSelecionadoEvent(object sender, CodigoDescricaoDto codigoDescricaoDto)
        {
            switch (codigoDescricaoDto.Codigo)
            {
                case 1:
                    ModeloEmailVisivel = true;
                    ModeloMensagemVisivel = false;
                    break;
                case 2:
                    ModeloMensagemVisivel = true;
                    ModeloEmailVisivel = false;
                    break;
            }
            ReiniciarPropriedades();
        }

        /// <summary>
        /// Clears both template kinds and all e-mail fields, then raises the computed properties
        /// once all fields are cleared. It empties Anexos so a WhatsApp send never carries a file
        /// picked for e-mail. Mensagem is left as it was.
        /// </summary>
        private void ReiniciarPropriedades()
        {
            DescricaoModelo = string.Empty;
            Modelo = null;
            EmailParaResposta = string.Empty;
            Assunto = string.Empty;
            CorpoEmail = string.Empty;
            ModeloWhatsApp = null;
            RaisePropertiesChanged(() => DescricaoModelo, () => ModeloInformado, () => EmailVisivel, () => MensagemVisivel);
            Anexos.Limpar();
        }
        /// <summary>
        /// Values that are not EmailModeloDto are ignored. For an EmailModeloDto, the base update
        /// runs on the pattern variable entity.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            if (!(dto is EmailModeloDto entity))
                return;
            base.AtualizarDto(ref entity);
        }
        public ICommand EnviarEmailCommand { get; set; }
        public ICommand EnviarMensagemCommand { get; set; }
        public ICommand CarregarAnexoCommand { get; set; }
        public ICommand RemoverAnexoCommand { get; set; }
        public DelegateCommand RemoverTipoCommand { get; set; }
        #endregion
    }

}
