/*
 * Drives a birthday mailing screen where the user picks a date range and a channel (e-mail or
 * WhatsApp), chooses a template through a selection dialog, optionally attaches files, and starts
 * a bulk send. ProjectedAsViewModel fills in the current month and the two channel options;
 * changing the channel switches which template area is visible and clears the template fields and
 * attachments. On send, the birthday people for the range are fetched from the relationship
 * service. E-mail then goes out one recipient at a time through an SMTP service built from the
 * stored configuration, while WhatsApp messages are queued through a sharing service. Both paths
 * list the people who lack a contact and report the success count in dialogs, with a loader shown
 * while they run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.CompartilhamentosWhatsApp;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo;
using MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Email;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces.EnvioEmail;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail;
using Otus.Infraestrutura.Models;
using HorizontalAlignment = System.Windows.HorizontalAlignment;

namespace Otus.Modulo.RelacionamentoClientes.ViewModels.MalaDireta
{
    /// <summary>
    /// View model for the birthday mailing screen, built on MalaDiretaBase, whose template
    /// selection, attachments and send commands all act on the properties below.
    /// </summary>
    public class MalaDiretaAniversarianteViewModel : MalaDiretaBase
    {
        /// <summary>
        /// Service channel used both for reading configuration and for fetching birthday people.
        /// </summary>
        private readonly IWService _service;
        /// <summary>
        /// Shared between the bulk EnviarEmail and the per-recipient EnviarEmail overload. The bulk
        /// method resets it to zero, and the overload increments it only after a send completes
        /// without throwing.
        /// </summary>
        private int _quantidadeDeEmailsEnviadosComSucesso;

        /// <summary>
        /// Wires the commands to their can-execute predicates: attaching depends on the channel and
        /// the attachment count, e-mail needs a subject, and WhatsApp needs a message text.
        /// </summary>
        public MalaDiretaAniversarianteViewModel(EmailModeloDto dto)
            : base(dto)
        {
            _service = DadosSistema.GetService();
            CarregarAnexoCommand = new DelegateCommand(CarregarAnexo, PodeCarregarAnexo);
            RemoverAnexoCommand = new DelegateCommand<object>(RemoverItemLista);
            EnviarEmailCommand = new AsyncCommand(EnviarEmail, PodeEnviarEmail);
            EnviarMensagemCommand = new AsyncCommand(EnviarMensagem, PodeEnviarMensagem);
        }

        public Lista<AniversarianteDto> Itens
        {
            get => GetProperty(() => Itens);
            set => SetProperty(() => Itens, value);
        }

        public DateTime DataInicial
        {
            get => GetProperty(() => DataInicial);
            set => SetProperty(() => DataInicial, value);
        }

        public DateTime DataFinal
        {
            get => GetProperty(() => DataFinal);
            set => SetProperty(() => DataFinal, value);
        }

        public Lista<CodigoDescricaoDto> OpcoesDeEnvio
        {
            get => GetProperty(() => OpcoesDeEnvio);
            set => SetProperty(() => OpcoesDeEnvio, value);
        }

        /// <summary>
        /// Setting the stored e-mail template raises change notifications for the values that
        /// depend on a template being chosen, so the visibility bindings refresh.
        /// </summary>
        public EmailModeloDto Modelo
        {
            get => GetProperty(() => Modelo);
            set => SetProperty(() => Modelo, value, () =>
            {
                RaisePropertiesChanged(() => ModeloInformado, () => EmailVisivel, () => MensagemVisivel);
            });
        }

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

        public Lista<AnexoEmail> Anexos
        {
            get => GetProperty(() => Anexos);
            set => SetProperty(() => Anexos, value);
        }

        /// <summary>
        /// A new parameter is built on every read. When a template is picked in the list view, its
        /// fields are copied into the editable properties. Modelo is assigned last because only its
        /// setter raises ModeloInformado and the visibility notifications, so they fire after
        /// DescricaoModelo already holds the new text.
        /// </summary>
        public ISelecaoCommandParameter ModeloEmailCommandParameter =>
            new SelecaoCommandParameter<EmailModeloDto>("EmailModeloListaView", (modelo) =>
            {
                DescricaoModelo = modelo.Descricao;
                EmailParaResposta = modelo.EmailParaResposta;
                Assunto = modelo.Assunto;
                CorpoEmail = modelo.Corpo;
                Modelo = modelo;
            }, true);

        /// <summary>
        /// Shared by both channels: the e-mail and WhatsApp template selections both write their
        /// description here, and the validation attribute rejects an empty value.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Modelo' é obrigatório.")]
        public string DescricaoModelo
        {
            get => GetProperty(() => DescricaoModelo);
            set => SetProperty(() => DescricaoModelo, value);
        }

        /// <summary>
        /// True once any template, e-mail or WhatsApp, has set a non-empty description.
        /// </summary>
        public bool ModeloInformado => !string.IsNullOrEmpty(DescricaoModelo);

        /// <summary>
        /// Same pattern as the e-mail selection: the WhatsApp template fills the message text, and
        /// ModeloWhatsApp is set last so its setter refreshes the dependent flags.
        /// </summary>
        public ISelecaoCommandParameter ModeloMensagemCommandParameter =>
            new SelecaoCommandParameter<MensagemWhatsappModeloDto>("MensagemWhatsappModeloListaView",
            (modelo) =>
            {
                DescricaoModelo = modelo.Descricao;
                Mensagem = modelo.Mensagem;
                ModeloWhatsApp = modelo;
            }, true);

        public string Mensagem
        {
            get => GetProperty(() => Mensagem);
            set => SetProperty(() => Mensagem, value);
        }

        public MensagemWhatsappModeloDto ModeloWhatsApp
        {
            get => GetProperty(() => ModeloWhatsApp);
            set => SetProperty(() => ModeloWhatsApp, value, () => {
                RaisePropertiesChanged(() => ModeloInformado, () => EmailVisivel, () => MensagemVisivel);
            });
        }

        public bool ModeloEmailVisivel
        {
            get => GetProperty(() => ModeloEmailVisivel);
            set => SetProperty(() => ModeloEmailVisivel, value);
        }

        /// <summary>
        /// Each area shows only when its channel is active and a template has been chosen, for
        /// example WhatsApp mode with no template picked keeps MensagemVisivel false.
        /// </summary>
        public bool EmailVisivel => ModeloEmailVisivel && ModeloInformado;
        public bool MensagemVisivel => ModeloMensagemVisivel && ModeloInformado;

        public bool ModeloMensagemVisivel
        {
            get => GetProperty(() => ModeloMensagemVisivel);
            set => SetProperty(() => ModeloMensagemVisivel, value);
        }

        /// <summary>
        /// In e-mail mode any number of files may be attached. In WhatsApp mode only one is
        /// allowed, because EnviarMensagem sends just the first non-null attachment.
        /// </summary>
        public bool PodeCarregarAnexo()
        {
            return !ModeloMensagemVisivel || Anexos.Itens.Count == 0;
        }

        private void CarregarAnexo()
        {
            var fileDialog = new OpenFileDialog
            {
                FileName = "",
                Title = "Selecione um anexo",
            };

            // Cancelling the dialog leaves the attachment list unchanged.
            if (fileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            var anexo = new AnexoEmail(fileDialog.FileName, fileDialog.SafeFileName);
            AdicionarAnexo(anexo);
        }

        public void AdicionarAnexo(AnexoEmail anexo)
        {
            Anexos.Adicionar(anexo);
        }

        /// <summary>
        /// The command parameter is cast with as, so an object that is not an AnexoEmail reaches
        /// Remover as null.
        /// </summary>
        protected void RemoverItemLista(object obj)
        {
            Anexos.Remover(obj as AnexoEmail);
        }

        /// <summary>
        /// The e-mail command is enabled only while the subject has non-whitespace text.
        /// </summary>
        private bool PodeEnviarEmail() => !string.IsNullOrWhiteSpace(Assunto);

        /// <summary>
        /// Bulk e-mail send: validates the period, loads the SMTP configuration and the birthday
        /// people, then sends one message per person who has an address. Any exception is shown
        /// through HelperException, and the finally block hides the loader on every exit, early
        /// returns included.
        /// </summary>
        private async Task EnviarEmail()
        {
            try
            {
                if (!PeriodoInformadoValido())
                {
                    return;
                }

                // Reset before the loop so the count and the dialogs reflect only this run.
                _quantidadeDeEmailsEnviadosComSucesso = 0;
                LoaderProcessoService.MostrarLoader("Enviando e-mail...");

                var configuracaoEmail = ObterConfiguracoesEmail();
                // Builds a fresh template from the edited fields, so the subject, reply address
                // and body the user changed on screen are sent rather than the stored template's
                // values. Descricao and ToText still come from the selected Modelo.
                configuracaoEmail.ModeloEmail = new EmailModeloDto()
                {
                    Descricao = Modelo.Descricao,
                    EmailParaResposta = EmailParaResposta,
                    Assunto = Assunto,
                    Corpo = CorpoEmail,
                    ToText = Modelo.ToText
                };
                
                // The person-type and ordering arguments are fixed at 1.
                var aniversariantes = await ObterAniversariantes(DataInicial, DataFinal, 1, 1);
                
                // The configuration is checked only after the fetch. An empty SMTP server raises
                // an exception, which is caught below and shown as a dialog.
                if (string.IsNullOrEmpty(configuracaoEmail.ServidorSmtp))
                {
                    throw new Exception("Acesse Configurações/Auxiliar para configurar os dados do servidor de envio de e-mail.");
                }

                var semEmailNoCadastro = new List<string>();
                foreach (var dto in aniversariantes)
                {
                    using var memoryStream = new MemoryStream();
                    {
                        // People with no address are collected for a summary dialog instead of
                        // stopping the run.
                        if (string.IsNullOrEmpty(dto.Email))
                        {
                            semEmailNoCadastro.Add(dto.Nome);
                            continue;
                        }

                        await EnviarEmail(configuracaoEmail, DadosEmail.Criar()
                            .ComNomeEmpresa(DadosSistema.EmpresaLogada.Nome)
                            .ComNomePessoa(dto.Nome)
                            .ComEmailPessoa(dto.Email)
                            .Build());

                        // If the counter is still zero after a send attempt, no message has
                        // succeeded yet, so the whole run stops. A failure on the first address
                        // therefore ends it after one error dialog, and the missing-address and
                        // success dialogs are not shown. Once one send has succeeded, later
                        // failures only show their own dialog and the loop continues.
                        if (_quantidadeDeEmailsEnviadosComSucesso == 0)
                        {
                            return;
                        }
                    }
                }

                // The header wording changes with the count. Aggregate appends each name followed
                // by a newline, so names A and B produce the header, then "A", then "B" on
                // separate lines.
                if (semEmailNoCadastro.Count > 0)
                {
                    if (semEmailNoCadastro.Count == 1)
                    {
                        DialogoFactory.MostrarDialogoConfirma(
                            semEmailNoCadastro.Aggregate(
                                "Não foi possível enviar para o seguinte destinatário, pois está sem endereço de e-mail principal: \n",
                                (current, s) => current + s + Environment.NewLine),
                            false, HorizontalAlignment.Center);
                    }
                    else
                    {
                        DialogoFactory.MostrarDialogoConfirma(
                            semEmailNoCadastro.Aggregate(
                                "Não foi possível enviar e-mail para os seguintes destinatários, pois estão sem endereço de e-mail principal: \n",
                                (current, s) => current + s + Environment.NewLine),
                            false, HorizontalAlignment.Center);
                    }
                }

                // Singular text for exactly one success, otherwise the count appears in the
                // message, for example 3 gives "...para 3 destinatários."
                if (_quantidadeDeEmailsEnviadosComSucesso > 0)
                {
                    DialogoFactory.MostrarDialogoConfirma(_quantidadeDeEmailsEnviadosComSucesso == 1
                        ? "E-mail enviado com sucesso."
                        : $"E-mail enviado com sucesso para {_quantidadeDeEmailsEnviadosComSucesso} destinatários.", false,
                        HorizontalAlignment.Center);
                }
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex, "", false, false);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }
        
        /// <summary>
        /// Reads the stored SMTP settings (server, port, credentials, SSL options) synchronously
        /// through the configuration service channel.
        /// </summary>
        private ConfiguracaoEmailDto ObterConfiguracoesEmail()
        {
            return _service.Canal<IConfiguracaoModuleService, ConfiguracaoEmailDto>(x =>
                x.ObterConfiguracaoEmail());
        }

        /// <summary>
        /// Returns the service's task without awaiting it, so callers await the fetch themselves.
        /// </summary>
        private Task<IEnumerable<AniversarianteDto>> ObterAniversariantes(DateTime dataInicial, DateTime dataFinal, int tipoPessoa, int ordenacao)
        {
            return _service.Canal<IRelacionamentoClienteModuleService, Task<IEnumerable<AniversarianteDto>>>(service
                => service.ObterAniversariantes(dataInicial, dataFinal, tipoPessoa, ordenacao));
        }

        /// <summary>
        /// Delegates the range check to PeriodoAniversario. On failure it shows the warning and
        /// returns false so that both send paths stop before any loader or fetch.
        /// </summary>
        private bool PeriodoInformadoValido()
        {
            if (PeriodoAniversario.Valido(DataInicial, DataFinal))
            {
                return true;
            }

            DialogoFactory.MostrarDialogoConfirma("Atenção: A data inicial não pode ser posterior à data final. Por favor, corrija o intervalo para continuar.", false, HorizontalAlignment.Center);
            return false;
        }

        /// <summary>
        /// Holds the e-mail service created for the current recipient. It is disposed after each
        /// send attempt.
        /// </summary>
        private IEnvioEmailService _envioEmailService;

        /// <summary>
        /// Sends to a single recipient. Errors are shown as a dialog with the exception message and
        /// are not rethrown, so the bulk loop continues and only the success counter reveals the
        /// failure.
        /// </summary>
        public async Task EnviarEmail(ConfiguracaoEmailDto configuracaoEmail, DadosEmail dadosEmail)
        {
            try
            {
                // The factory must be registered as current before Create is called, because
                // Create builds the service from whatever SetCurrent last received.
                EmailServiceFactory.SetCurrent(ObterEnvioEmailService(configuracaoEmail, dadosEmail));
                
                _envioEmailService = EmailServiceFactory.Create();
                await _envioEmailService.Enviar();
                // Reached only if Enviar completed without throwing.
                _quantidadeDeEmailsEnviadosComSucesso++;
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
            }
            finally
            {
                // Disposed in every case. The null-conditional covers the case where nothing has
                // been assigned yet.
                _envioEmailService?.Dispose();
            }
        }

        /// <summary>
        /// Builds the SMTP send description for one recipient from the configuration, the template
        /// copied into it, the company name as display name, and the current attachments.
        /// </summary>
        private EnvioEmailServiceFactory ObterEnvioEmailService(ConfiguracaoEmailDto configuracaoEmail, DadosEmail dadosEmail)
        {
            // A null-object template means no usable template was set. The exception is caught by
            // the calling overload and shown as a dialog.
            if (HelperObject.Is<EmailModeloDtoNull>(configuracaoEmail.ModeloEmail))
            {
                throw new Exception("Verifique as configurações de modelo de e-mail!");
            }

            // The sender receives a blind copy only when EnviarCopiaRemetente is on; otherwise an
            // empty address is passed.
            var emailCopiaOculta = configuracaoEmail.EnviarCopiaRemetente
                ? configuracaoEmail.UsuarioEmail
                : string.Empty;

            var service = new EnvioEmailServiceFactory()
                .SetarServidorSmtp(configuracaoEmail.ServidorSmtp)
                .SetarAssunto(configuracaoEmail.ModeloEmail.Assunto)
                .SetarEmailRemetenteParaResposta(configuracaoEmail.ModeloEmail.EmailParaResposta, dadosEmail.NomeEmpresa)
                .SetarEmailCopiaOculta(emailCopiaOculta, dadosEmail.NomeEmpresa)
                .SetarEmailRemetente(configuracaoEmail.UsuarioEmail, dadosEmail.NomeEmpresa)
                .AdicionarDestinatarios(dadosEmail.EmailPessoa, dadosEmail.NomePessoa)
                .SetarMensagem(configuracaoEmail.ModeloEmail.Corpo)
                .SetarPorta(configuracaoEmail.PortaEmail)
                .SetarSenha(configuracaoEmail.SenhaEmail)
                .SetarUsaSsl(configuracaoEmail.UsaSsl)
                .SetarIgnorarCertificadoInvalido(configuracaoEmail.IgnorarCertificadoInvalido);

            // Every non-null attachment in the list is added to each recipient's message.
            foreach (var anexo in Anexos.Itens.Where(x => HelperObject.IsNotNull(x)))
            {
                service.AdicionarAnexo(anexo.CaminhoArquivo, anexo.NomeArquivo);
            }

            return service;
        }

        /// <summary>
        /// The WhatsApp command is enabled only while the message text is not blank.
        /// </summary>
        private bool PodeEnviarMensagem()
        {
            return !string.IsNullOrWhiteSpace(Mensagem);
        }

        /// <summary>
        /// Bulk WhatsApp send: validates the period and the WhatsApp setup, fetches birthday
        /// people, prepares at most one attachment, and queues one message per person with a phone
        /// number. Errors go to HelperException, and the loader is hidden in finally.
        /// </summary>
        private async Task EnviarMensagem()
        {
            try
            {
                if (!PeriodoInformadoValido())
                {
                    return;
                }

                // This check runs before the loader is shown, so returning here leaves no loader
                // to hide.
                if (!DadosSistema.WhatsAppConfigurado)
                {
                    DialogoFactory.MostrarDialogoConfirma(
                        "Informe o IP ou nome do servidor WhatsApp (WD Connect) em Configurações > Auxiliares para enviar mensagens pelo WhatsApp.", false, HorizontalAlignment.Center);
                    return;
                }

                LoaderProcessoService.MostrarLoader("Enviando mensagens...");
                
                // Counts the people for whom a queue request was made.
                var quantidadeDeMensagensAgendadasComSucesso = 0;
                var dtos = await ObterAniversariantes(DataInicial, DataFinal, 1, 1);

                // An empty result ends the run with a notice, before any attachment is read.
                if (!dtos.Any())
                {
                    DialogoFactory.MostrarDialogoConfirma("Nenhum registro localizado", false, HorizontalAlignment.Center);
                    return;
                }

                var semTelefoneNoCadastro = new List<string>();
                // Only the first non-null attachment is sent, which is why PodeCarregarAnexo
                // limits WhatsApp mode to one file.
                var anexo = Anexos.Itens.FirstOrDefault(x => HelperObject.IsNotNull(x));
                string nomeArquivo = null;
                string base64Arquivo = null;
                TipoMidiaWhatsApp tipoMidia = TipoMidiaWhatsApp.ArquivoTexto;
                
                if (anexo != null)
                {
                    nomeArquivo = anexo.NomeArquivo;
                    // The file is read once and encoded to Base64 text, then reused for every
                    // recipient.
                    base64Arquivo = Convert.ToBase64String(File.ReadAllBytes(anexo.CaminhoArquivo));
                    // The extension is lower-cased, so ".JPG" matches the image case. Extensions
                    // outside the three lists, such as ".pdf", and names without an extension keep
                    // the default ArquivoTexto.
                    var extensao = Path.GetExtension(anexo.NomeArquivo)?.ToLower();
                    switch (extensao)
                    {
                        case ".jpg" or ".jpeg" or ".png" or ".gif" or ".webp":
                            tipoMidia = TipoMidiaWhatsApp.Imagem;
                            break;
                        case ".mp3" or ".ogg" or ".aac" or ".m4a":
                            tipoMidia = TipoMidiaWhatsApp.Audio;
                            break;
                        case ".mp4" or ".avi" or ".mov" or ".mkv":
                            tipoMidia = TipoMidiaWhatsApp.Video;
                            break;
                    }
                }

                foreach (var item in dtos)
                {
                    string telefoneEnvioMensagem;
                    // Number priority is WhatsApp, then mobile, then landline. A person with only
                    // a landline is sent to that number; a person with none of the three goes to
                    // the missing-phone list.
                    if (!string.IsNullOrEmpty(item.WhatsApp))
                    {
                        telefoneEnvioMensagem = item.WhatsApp;
                    }
                    else
                    {
                        telefoneEnvioMensagem = !string.IsNullOrEmpty(item.Celular) ? item.Celular : item.Telefone;
                    }

                    if (string.IsNullOrEmpty(telefoneEnvioMensagem))
                    {
                        semTelefoneNoCadastro.Add(item.Nome);
                    }
                    else
                    {
                        // Opens a fresh service channel per recipient and queues a personalised
                        // message. Null fields are turned into empty strings before they are sent.
                        DadosSistema.GetService().Canal<ICompartilhamentoWhatsAppModuleService>(service =>
                        {
                            service.AdicionarAsync(new CompartilhamentoWhatsAppDto
                            {
                                PessoaReferencia = HelperString.ToStringEmptyWhenNull(item.PessoaReferencia),
                                TipoMensagem = TipoMensagemWhatsApp.Personalizada,
                                Telefone = HelperString.ToStringEmptyWhenNull(telefoneEnvioMensagem),
                                Mensagem = HelperString.ToStringEmptyWhenNull(Mensagem),
                                CpfCnpjEmitente = HelperString.ToStringEmptyWhenNull(DadosSistema.EmpresaLogada.CpfCnpj),
                                NomeArquivo = HelperString.ToStringEmptyWhenNull(nomeArquivo),
                                Base64Arquivo = HelperString.ToStringEmptyWhenNull(base64Arquivo),
                                TipoMidia = tipoMidia
                            });
                        });

                        // Counted as queued once the request has been handed to the service.
                        quantidadeDeMensagensAgendadasComSucesso++;
                    }
                }

                // Same singular and plural dialogs as the e-mail path, listing each name on its
                // own line.
                if (semTelefoneNoCadastro.Count > 0)
                {
                    if (semTelefoneNoCadastro.Count == 1)
                    {
                        DialogoFactory.MostrarDialogoConfirma(
                            semTelefoneNoCadastro.Aggregate(
                                "Não foi possível enviar para o seguinte destinatário, pois está sem telefone no cadastro: \n",
                                (current, s) => current + s + Environment.NewLine),
                            false, HorizontalAlignment.Center);
                    }
                    else
                    {
                        DialogoFactory.MostrarDialogoConfirma(
                            semTelefoneNoCadastro.Aggregate(
                                "Não foi possível enviar mensagem para os seguintes destinatários, pois estão sem telefone no cadastro: \n",
                                (current, s) => current + s + Environment.NewLine),
                            false, HorizontalAlignment.Center);
                    }
                }

                // The wording says the messages were scheduled for sending, because this path only
                // queues them.
                if (quantidadeDeMensagensAgendadasComSucesso > 0)
                {
                    DialogoFactory.MostrarDialogoConfirma(quantidadeDeMensagensAgendadasComSucesso == 1
                        ? "Mensagem agendada para envio com sucesso."
                        : $"Mensagens agendadas para envio com sucesso para {quantidadeDeMensagensAgendadasComSucesso} destinatários.",
                        false, HorizontalAlignment.Center);
                }
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex, "", false, false);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Sets the screen's starting state: the whole current month as the period, for example day
        /// 1 to day 30 in a 30-day month. It then adds the option list (code 1 e-mail, code 2
        /// WhatsApp) and an empty attachment list.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            var hoje = DateTime.Today;
            DataInicial = new DateTime(hoje.Year, hoje.Month, 1);
            DataFinal = new DateTime(hoje.Year, hoje.Month, DateTime.DaysInMonth(hoje.Year, hoje.Month));
            
            OpcoesDeEnvio = new Lista<CodigoDescricaoDto>();
            
            OpcoesDeEnvio.Adicionar(new CodigoDescricaoDto
            {
                Codigo = 1,
                Descricao = "E-mail"
            });
            
            OpcoesDeEnvio.Adicionar(new CodigoDescricaoDto
            {
                Codigo = 2,
                Descricao = "WhatsApp"
            });
            
            // The handler is subscribed before the list is positioned on its first entry.
            OpcoesDeEnvio.AlterouItemSelecionadoEvent += OpcoesDeEnvioOnAlterouItemSelecionadoEvent;
            OpcoesDeEnvio.PosicionarNoPrimeiro();
            
            Anexos = new Lista<AnexoEmail>();
        }

        /// <summary>
        /// Maps the selected option code to the visible template area. Codes other than 1 and 2
        /// leave both flags as they were, but the fields are still reset.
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
            
            // Switching channel discards the template, its texts and the attachments, so nothing
            // chosen for one channel carries over to the other.
            ReiniciarPropriedades();
        }

        /// <summary>
        /// DescricaoModelo's setter does not notify the dependent flags, so they are raised
        /// explicitly after everything is cleared.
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
        /// Only EmailModeloDto instances are passed to the base update. Any other type returns
        /// without changes.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var modeloEmailDto = dto as EmailModeloDto;
            if (modeloEmailDto == null)
            {
                return;
            }

            base.AtualizarDto(ref modeloEmailDto);
        }

        /// <summary>
        /// Commands created in the constructor and bound by the view.
        /// </summary>
        public ICommand EnviarEmailCommand { get; set; }
        public ICommand EnviarMensagemCommand { get; set; }
        public ICommand CarregarAnexoCommand { get; set; }
        public ICommand RemoverAnexoCommand { get; set; }
    }
}
