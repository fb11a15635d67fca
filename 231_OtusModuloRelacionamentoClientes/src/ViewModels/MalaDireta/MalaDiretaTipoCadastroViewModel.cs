/*
 * Drives a bulk-mailing screen where the user picks a registration type and a channel (e-mail or
 * WhatsApp), chooses a template, optionally attaches files, and sends to every person returned for
 * that type. ProjectedAsViewModel must run before anything else, because it creates the
 * TipoCadastro, OpcoesDeEnvio and Anexos lists that the commands and predicates read. Changing the
 * channel switches the visibility flags and clears the template fields and attachments. The e-mail
 * path loads the SMTP configuration, overlays the edited template, and builds and sends one
 * message per recipient, counting successes in a shared field. The WhatsApp path encodes the first
 * attachment once and queues one share per person. Both paths report people skipped for missing
 * contact data and then show a success count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.CompartilhamentosWhatsApp;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo;
using MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Email;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces.EnvioEmail;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.RelacionamentoClientes.ViewModels.MalaDireta
{
    public class MalaDiretaTipoCadastroViewModel : MalaDiretaBase
    {
        private readonly IWService _service;
        /// <summary>
        /// Holds the sender built for the recipient currently being processed; it is replaced on
        /// each per-recipient send and disposed in that call's finally block.
        /// </summary>
        private IEnvioEmailService _envioEmailService;

        /// <summary>
        /// Reset at the start of each bulk e-mail run and incremented only after a send completes
        /// without throwing; the bulk loop reads it both to abort early and to word the final
        /// message.
        /// </summary>
        private int _quantidadeDeEmailsEnviadosComSucesso;

        /// <summary>
        /// The base receives the template DTO; the service channel is taken once here and reused
        /// for configuration and people queries.
        /// </summary>
        public MalaDiretaTipoCadastroViewModel(EmailModeloDto dto)
            : base(dto)
        {
            _service = DadosSistema.GetService();

            CarregarAnexoCommand = new DelegateCommand(CarregarAnexo, PodeCarregarAnexo);
            RemoverAnexoCommand = new DelegateCommand<object>(RemoverItemLista);
            EnviarEmailCommand = new AsyncCommand(EnviarEmail, PodeEnviarEmail);
            EnviarMensagemCommand = new AsyncCommand(EnviarMensagem, PodeEnviarMensagem);
        }

        /// <summary>
        /// Filled from the TipoPessoaCadastro enum in ProjectedAsViewModel; the selected item's
        /// Codigo is cast back to that enum when people are fetched.
        /// </summary>
        public Lista<CodigoDescricaoDto> TipoCadastro
        {
            get { return GetProperty(() => TipoCadastro); }
            set { SetProperty(() => TipoCadastro, value); }
        }

        /// <summary>
        /// Holds code 1 for e-mail and code 2 for WhatsApp; the selection handler switches on these
        /// codes.
        /// </summary>
        public Lista<CodigoDescricaoDto> OpcoesDeEnvio
        {
            get { return GetProperty(() => OpcoesDeEnvio); }
            set { SetProperty(() => OpcoesDeEnvio, value); }
        }

        public EmailModeloDto Modelo
        {
            get { return GetProperty(() => Modelo); }
            // ModeloInformado depends on DescricaoModelo, not on Modelo. The selection callback
            // sets DescricaoModelo before Modelo, so raising the computed flags here refreshes
            // them after the description is already in place.
            set { SetProperty(() => Modelo, value, () => { RaisePropertiesChanged(() => ModeloInformado, () => EmailVisivel, () => MensagemVisivel); }); }
        }

        public string EmailParaResposta
        {
            get { return GetProperty(() => EmailParaResposta); }
            set { SetProperty(() => EmailParaResposta, value); }
        }

        public string Assunto
        {
            get { return GetProperty(() => Assunto); }
            set { SetProperty(() => Assunto, value); }
        }

        public string CorpoEmail
        {
            get { return GetProperty(() => CorpoEmail); }
            set { SetProperty(() => CorpoEmail, value); }
        }

        public Lista<AnexoEmail> Anexos
        {
            get { return GetProperty(() => Anexos); }
            set { SetProperty(() => Anexos, value); }
        }

        /// <summary>
        /// A new parameter is built on each read. Its callback copies the chosen template into the
        /// editable fields and assigns Modelo last, so the change notification above sees the new
        /// description.
        /// </summary>
        public ISelecaoCommandParameter ModeloEmailCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<EmailModeloDto>("EmailModeloListaView", modelo =>
                {
                    DescricaoModelo = modelo.Descricao;
                    EmailParaResposta = modelo.EmailParaResposta;
                    Assunto = modelo.Assunto;
                    CorpoEmail = modelo.Corpo;
                    Modelo = modelo;
                }, true);
            }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Modelo' é obrigatório.")]
        public string DescricaoModelo
        {
            get { return GetProperty(() => DescricaoModelo); }
            set { SetProperty(() => DescricaoModelo, value); }
        }

        /// <summary>
        /// Derived from the description only, so it becomes false as soon as ReiniciarPropriedades
        /// empties DescricaoModelo.
        /// </summary>
        public bool ModeloInformado => !string.IsNullOrEmpty(DescricaoModelo);

        public bool ModeloEmailVisivel
        {
            get { return GetProperty(() => ModeloEmailVisivel); }
            set { SetProperty(() => ModeloEmailVisivel, value); }
        }

        /// <summary>
        /// The e-mail editor shows only when the e-mail channel is selected and a template has been
        /// chosen; MensagemVisivel applies the same rule to WhatsApp.
        /// </summary>
        public bool EmailVisivel => ModeloEmailVisivel && ModeloInformado;

        public bool MensagemVisivel => ModeloMensagemVisivel && ModeloInformado;

        public bool ModeloMensagemVisivel
        {
            get { return GetProperty(() => ModeloMensagemVisivel); }
            set { SetProperty(() => ModeloMensagemVisivel, value); }
        }

        /// <summary>
        /// Mirrors the e-mail selection callback for WhatsApp templates; ModeloWhatsApp is assigned
        /// last so its setter raises the computed flags after DescricaoModelo has changed.
        /// </summary>
        public ISelecaoCommandParameter ModeloMensagemCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<MensagemWhatsappModeloDto>(
                    "MensagemWhatsappModeloListaView", modelo =>
                    {
                        DescricaoModelo = modelo.Descricao;
                        Mensagem = modelo.Mensagem;
                        ModeloWhatsApp = modelo;
                    }, true);
            }
        }

        public string Mensagem
        {
            get { return GetProperty(() => Mensagem); }
            set { SetProperty(() => Mensagem, value); }
        }

        public MensagemWhatsappModeloDto ModeloWhatsApp
        {
            get { return GetProperty(() => ModeloWhatsApp); }
            set
            {
                SetProperty(() => ModeloWhatsApp, value,
                    () =>
                    {
                        RaisePropertiesChanged(() => ModeloInformado, () => EmailVisivel, () => MensagemVisivel);
                    });
            }
        }

        public ICommand CarregarAnexoCommand { get; set; }

        public ICommand RemoverAnexoCommand { get; set; }

        /// <summary>
        /// In WhatsApp mode only one attachment may be loaded, matching EnviarMensagem, which sends
        /// only the first non-null attachment; e-mail mode has no limit. Anexos must already exist,
        /// so ProjectedAsViewModel has to have run first.
        /// </summary>
        public bool PodeCarregarAnexo() => !ModeloMensagemVisivel || Anexos.Itens.Count == 0;

        /// <summary>
        /// Cancelling the dialog returns without any change; otherwise the full path is stored for
        /// reading and the bare file name for display and sending.
        /// </summary>
        private void CarregarAnexo()
        {
            var dialog = new System.Windows.Forms.OpenFileDialog { FileName = "", Title = "Selecione um anexo" };

            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            var anexo = new AnexoEmail(dialog.FileName, dialog.SafeFileName);

            AdicionarAnexo(anexo);
        }

        public void AdicionarAnexo(AnexoEmail anexo) => Anexos.Adicionar(anexo);

        /// <summary>
        /// The argument is cast with as, so anything that is not an AnexoEmail reaches Remover as
        /// null.
        /// </summary>
        protected void RemoverItemLista(object obj) => Anexos.Remover(obj as AnexoEmail);

        #region Email Commands

        public ICommand EnviarEmailCommand { get; set; }

        /// <summary>
        /// Only the subject is checked here; a template must also be selected, because EnviarEmail
        /// reads Modelo.Descricao.
        /// </summary>
        private bool PodeEnviarEmail() => !string.IsNullOrWhiteSpace(Assunto);

        private async Task EnviarEmail()
        {
            try
            {
                // Cleared here because the same field survives between runs and the per-recipient
                // overload only ever increments it.
                _quantidadeDeEmailsEnviadosComSucesso = 0;

                LoaderProcessoService.MostrarLoader("Enviando e-mail...");

                var configuracaoEmail = ObterConfiguracoesEmail();
                // Builds a fresh DTO from the edited fields, so the selected Modelo stays
                // unchanged; ToText is copied through the BaseDto cast so the copy carries the
                // original's text form.
                var modeloEmail = new EmailModeloDto
                {
                    Descricao = Modelo.Descricao,
                    EmailParaResposta = EmailParaResposta,
                    Assunto = Assunto,
                    Corpo = CorpoEmail
                };
                ((BaseDto)modeloEmail).ToText = ((BaseDto)Modelo).ToText;
                configuracaoEmail.ModeloEmail = modeloEmail;

                // People are fetched before the SMTP check, so the query runs even when the
                // configuration check then fails.
                var pessoaDtos = await ObterPessoasPorTipoCadastro();

                // An empty server name throws; the catch below shows the message, and finally
                // hides the loader.
                if(string.IsNullOrEmpty(configuracaoEmail.ServidorSmtp))
                    throw new Exception("Acesse Configurações/Auxiliar para configurar os dados do servidor de envio de e-mail.");

                var semEmailNoCadastro = new List<string>();

                foreach (var pessoaDto in pessoaDtos)
                {
                    using (var memoryStream = new MemoryStream())
                    {
                        // People without a main address are collected by name and skipped.
                        // EmailPrincipal itself is dereferenced, so it must not be null.
                        if (string.IsNullOrEmpty(pessoaDto.EmailPrincipal.Endereco))
                        {
                            semEmailNoCadastro.Add(pessoaDto.Nome);

                            // Removes one "Cliente Consumidor" entry right after each add, so that
                            // name never appears in the skipped list. For example, if it is added
                            // once, it is removed in the same pass.
                            semEmailNoCadastro.Remove("Cliente Consumidor");

                            continue;
                        }

                        // Built per recipient so that each message carries that person's name and
                        // address along with the logged-in company name.
                        var dadosEmail = DadosEmail.Criar().ComNomeEmpresa(DadosSistema.EmpresaLogada.Nome)
                            .ComNomePessoa(pessoaDto.Nome)
                            .ComEmailPessoa(pessoaDto.EmailPrincipal.Endereco)
                            .Build();

                        // Failures are caught inside this overload and shown as a dialog, so the
                        // loop itself does not throw on a send error.
                        await EnviarEmail(configuracaoEmail, dadosEmail);

                        // A zero count after a send means no message has succeeded yet. If the
                        // first recipient fails, the run stops here without the summary dialogs.
                        // If an earlier send succeeded, later failures do not stop the loop.
                        if (_quantidadeDeEmailsEnviadosComSucesso == 0)
                            return;
                    }
                }

                // Each skipped name is appended followed by a newline; the wording switches
                // between singular and plural on whether the count is 1.
                if (semEmailNoCadastro.Count > 0)
                {
                    if (semEmailNoCadastro.Count == 1)
                        DialogoFactory.MostrarDialogoConfirma(semEmailNoCadastro.Aggregate("Não foi possível enviar para o seguinte destinatário, pois está sem endereço de e-mail principal: \n", (current, s) => current + s + Environment.NewLine));
                    else
                        DialogoFactory.MostrarDialogoConfirma(semEmailNoCadastro.Aggregate("Não foi possível enviar e-mail para os seguintes destinatários, pois estão sem endereço de e-mail principal: \n", (current, s) => current + s + Environment.NewLine));
                }

                if (_quantidadeDeEmailsEnviadosComSucesso > 0)
                    DialogoFactory.MostrarDialogoConfirma(
                        _quantidadeDeEmailsEnviadosComSucesso == 1 ? 
                            "E-mail enviado com sucesso." : $"E-mail enviado com sucesso para {_quantidadeDeEmailsEnviadosComSucesso} destinatários.");
            }
            catch (Exception exception)
            {
                HelperException.ShowLastException(exception);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// The returned DTO's ModeloEmail is overwritten by the caller with the edited template
        /// before it is used.
        /// </summary>
        private ConfiguracaoEmailDto ObterConfiguracoesEmail() => _service.Canal<IConfiguracaoModuleService, ConfiguracaoEmailDto>(x => x.ObterConfiguracaoEmail());

        /// <summary>
        /// The Codigo values come from the enum in ProjectedAsViewModel, which is what makes this
        /// cast valid; a TipoCadastro selection must exist.
        /// </summary>
        private Task<IEnumerable<PessoaDto>> ObterPessoasPorTipoCadastro()
        {
            var tipoPessoa = (TipoPessoaCadastro)TipoCadastro.ItemSelecionado.Codigo;
            return _service.Canal<IRelacionamentoClienteModuleService, Task<IEnumerable<PessoaDto>>>(service => service.ObterPessoasPorTipoCadastro(tipoPessoa, true));
        }

        /// <summary>
        /// Sends a single message. The factory for this recipient is registered as current before
        /// Create is called, and the counter increases only when Enviar finishes without an
        /// exception.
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
            catch (Exception exception)
            {
                // The error is shown and swallowed, so the caller sees it only through the counter
                // not rising.
                DialogoFactory.MostrarDialogoConfirma(exception.Message);
            }
            finally
            {
                _envioEmailService?.Dispose();
            }
        }

        /// <summary>
        /// Throws when the configuration holds the null-object template. A blind copy goes to the
        /// sender's own account only when EnviarCopiaRemetente is set; otherwise an empty address
        /// is passed. Every non-null attachment is added to each recipient's message.
        /// </summary>
        private EnvioEmailServiceFactory ObterEnvioEmailService(ConfiguracaoEmailDto configuracaoEmail, DadosEmail dadosEmail)
        {
            if (configuracaoEmail.ModeloEmail.Is<EmailModeloDtoNull>())
                throw new Exception("Verifique as configurações de modelo de e-mail!");

            var envioEmailServiceFactory = new EnvioEmailServiceFactory()
                .SetarServidorSmtp(configuracaoEmail.ServidorSmtp)
                .SetarAssunto(configuracaoEmail.ModeloEmail.Assunto)
                .SetarEmailRemetenteParaResposta(configuracaoEmail.ModeloEmail.EmailParaResposta, dadosEmail.NomeEmpresa)
                .SetarEmailCopiaOculta(configuracaoEmail.EnviarCopiaRemetente ? configuracaoEmail.UsuarioEmail : string.Empty, dadosEmail.NomeEmpresa)
                .SetarEmailRemetente(configuracaoEmail.UsuarioEmail, dadosEmail.NomeEmpresa)
                .AdicionarDestinatarios(dadosEmail.EmailPessoa, dadosEmail.NomePessoa)
                .SetarMensagem(configuracaoEmail.ModeloEmail.Corpo)
                .SetarPorta(configuracaoEmail.PortaEmail)
                .SetarSenha(configuracaoEmail.SenhaEmail)
                .SetarUsaSsl(configuracaoEmail.UsaSsl)
                .SetarIgnorarCertificadoInvalido(configuracaoEmail.IgnorarCertificadoInvalido);

            foreach (var anexo in Anexos.Itens.Where(x => x.IsNotNull()))
            {
                envioEmailServiceFactory.AdicionarAnexo(anexo.CaminhoArquivo, anexo.NomeArquivo);
            }

            return envioEmailServiceFactory;
        }

        #endregion

        #region Mensagem commands

        public ICommand EnviarMensagemCommand { get; set; }

        /// <summary>
        /// Only the message text is checked; the WhatsApp configuration is checked later, inside
        /// EnviarMensagem.
        /// </summary>
        private bool PodeEnviarMensagem() => !string.IsNullOrWhiteSpace(Mensagem);

        private async Task EnviarMensagem()
        {
            try
            {
                // Returns before the loader is shown; the finally block still runs and hides it.
                if (!DadosSistema.WhatsAppConfigurado)
                {
                    DialogoFactory.MostrarDialogoConfirma("Informe o IP ou nome do servidor WhatsApp (WD Connect) em Configurações > Auxiliares para enviar mensagens pelo WhatsApp.");
                    return;
                }

                LoaderProcessoService.MostrarLoader("Enviando mensagens...");

                var quantidadeDeMensagensAgendadasComSucesso = 0;

				// An empty result shows a dialog and returns; the finally block hides the loader.
				var pessoaDtos = await ObterPessoasPorTipoCadastro();
                if (!pessoaDtos.Any())
                {
                    DialogoFactory.MostrarDialogoConfirma("Nenhum registro localizado");
                    return;
                }
                var semTelefoneNoCadastro = new List<string>();

                // Only the first non-null attachment is sent, which is why PodeCarregarAnexo
                // limits WhatsApp mode to one file.
                var primeiroAnexo = Anexos.Itens.FirstOrDefault(x => x.IsNotNull());
                string nomeArquivo = null;
                string base64Arquivo = null;
                var tipoMidia = TipoMidiaWhatsApp.Documento;

                if (primeiroAnexo != null)
                {
                    nomeArquivo = primeiroAnexo.NomeArquivo;
                    // The whole file is read into memory and encoded once, then reused for every
                    // recipient.
                    base64Arquivo = Convert.ToBase64String(File.ReadAllBytes(primeiroAnexo.CaminhoArquivo));

                    // The extension is lower-cased before matching, so "foto.JPG" becomes ".jpg"
                    // and is sent as Imagem. Any extension not listed, such as ".pdf", or no
                    // extension at all keeps the default Documento.
                    var extensao = Path.GetExtension(primeiroAnexo.NomeArquivo)?.ToLower();
                    switch (extensao)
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

                foreach (var item in pessoaDtos)
                {
                    // Picks the WhatsApp number first, then the first mobile number, then the main
                    // phone. For example, with no WhatsApp number and mobiles ["", "X"], the first
                    // mobile is empty, so the main phone is used rather than "X".
                    var telefoneEnvioMensagem = !string.IsNullOrEmpty(item.TelefoneWhatsApp?.Numero)
                        ? item.TelefoneWhatsApp?.Numero
                        : !string.IsNullOrEmpty(item.Celulares?.FirstOrDefault()?.Numero)
                            ? item.Celulares?.FirstOrDefault()?.Numero
                            : item.TelefonePrincipal?.Numero;

                    // People with no usable number are listed by name and skipped; they are not
                    // counted.
                    if (string.IsNullOrEmpty(telefoneEnvioMensagem))
                    {
                        semTelefoneNoCadastro.Add(item.Nome);
                        continue;
                    }

                    // Each person is queued as a separate share; the counter below counts calls
                    // made, not messages confirmed as delivered.
                    DadosSistema.GetService().Canal<ICompartilhamentoWhatsAppModuleService>(service =>
                    {
                        service.AdicionarAsync(new CompartilhamentoWhatsAppDto
                        {
                            PessoaReferencia = item.Id.ToStringEmptyWhenNull(),
                            TipoMensagem = TipoMensagemWhatsApp.ApiOficial,
                            Telefone = telefoneEnvioMensagem.ToStringEmptyWhenNull(),
                            Mensagem = Mensagem.ToStringEmptyWhenNull(),
                            CpfCnpjEmitente = DadosSistema.EmpresaLogada.CpfCnpj.ToStringEmptyWhenNull(),
                            NomeArquivo = nomeArquivo.ToStringEmptyWhenNull(),
                            Base64Arquivo = base64Arquivo.ToStringEmptyWhenNull(),
                            TipoMidia = tipoMidia
                        });
                    });

                    quantidadeDeMensagensAgendadasComSucesso++;
                }

                // Same singular/plural reporting as the e-mail path, here for people without a
                // phone number.
                if (semTelefoneNoCadastro.Count > 0)
                {
                    if (semTelefoneNoCadastro.Count == 1)
                        DialogoFactory.MostrarDialogoConfirma(semTelefoneNoCadastro.Aggregate("Não foi possível enviar para o seguinte destinatário, pois está sem telefone no cadastro: \n", (current, s) => current + s + Environment.NewLine));
                    else
                        DialogoFactory.MostrarDialogoConfirma(semTelefoneNoCadastro.Aggregate("Não foi possível enviar mensagem para os seguintes destinatários, pois estão sem telefone no cadastro: \n", (current, s) => current + s + Environment.NewLine));
                }

                if (quantidadeDeMensagensAgendadasComSucesso > 0)
                    DialogoFactory.MostrarDialogoConfirma(
                        quantidadeDeMensagensAgendadasComSucesso == 1 ? 
                            "Mensagem agendada para envio com sucesso." : $"Mensagens agendadas para envio com sucesso para {quantidadeDeMensagensAgendadasComSucesso} destinatários.");
            }
            catch (Exception exception)
            {
                HelperException.ShowLastException(exception);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        #endregion

        /// <summary>
        /// Builds the registration-type list from the enum's name/value pairs and adds the two
        /// fixed channel options. Attachments are created last, and the channel handler is
        /// subscribed before the first option is positioned.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            var tipos = HelperEnum.ObterParDeValores<TipoPessoaCadastro>().Select(tipo =>
                new CodigoDescricaoDto
                {
                    Codigo = (int)tipo.Value,
                    Descricao = tipo.Key
                });

            TipoCadastro = new Lista<CodigoDescricaoDto>();
            TipoCadastro.Adicionar(tipos);
            TipoCadastro.PosicionarNoPrimeiro();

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
            OpcoesDeEnvio.AlterouItemSelecionadoEvent += OpcoesDeEnvioOnAlterouItemSelecionadoEvent;
            OpcoesDeEnvio.PosicionarNoPrimeiro();

            Anexos = new Lista<AnexoEmail>();
        }

        /// <summary>
        /// Code 1 shows the e-mail editor and code 2 shows WhatsApp; any other code leaves both
        /// flags unchanged. The reset runs in every case.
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
        /// Clears both templates, the e-mail fields and the attachments so nothing left from the
        /// other channel is sent. The computed flags are raised explicitly because they derive from
        /// DescricaoModelo.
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
        /// Only an EmailModeloDto is passed to the base update; any other DTO type returns
        /// unchanged.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            if (!(dto is EmailModeloDto emailModelo)) return;

            base.AtualizarDto(ref emailModelo);
        }
    }
}
