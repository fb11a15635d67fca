/*
 * Lets the user pick an e-mail model, edit its reply address, subject and body, attach files, and
 * mail that message to the people the relationship service returns for a scheduled date range. The
 * send command reads SMTP settings from the configuration service and replaces their model with
 * the edited fields. It then loads the recipients and sends one message per person who has an
 * address. Each send builds an EnvioEmailServiceFactory with the same settings and attachment
 * list, registers it, creates and disposes a service, and raises a success counter that the outer
 * loop reads. A loader shows progress, and dialogs report results, skipped names and errors.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Email;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail;
using Otus.Infraestrutura.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;

namespace Otus.Modulo.RelacionamentoClientes.ViewModels.MalaDireta
{
    public class MalaDiretaAgendamentosViewModel : MalaDiretaBase
    {
        #region Fields

        /// <summary>
        /// Channel to the server, used both for the e-mail configuration and for the recipient
        /// query.
        /// </summary>
        private readonly MelriRa.Infrastructure.Crosscutting.Interfaces.IWService _service;

        /// <summary>
        /// Kept as a field so the finally block of the per-recipient send can dispose whatever
        /// service was created.
        /// </summary>
        private MelriRa.Infrastructure.Crosscutting.Interfaces.EnvioEmail.IEnvioEmailService _envioEmailService;

        /// <summary>
        /// Shared by the two EnviarEmail overloads: the per-recipient one increments it only after
        /// a successful send, and the batch one resets it, reads it to decide whether to stop, and
        /// uses it for the final message.
        /// </summary>
        private int _quantidadeDeEmailsEnviadosComSucesso;

        #endregion Fields

        #region Constructor

        public MalaDiretaAgendamentosViewModel(EmailModeloDto dto) : base(dto)
        {
            _service = DadosSistema.GetService();

            // The send button is enabled only while PodeEnviarEmail reports a non-blank subject.
            EnviarEmailCommand = new AsyncCommand(EnviarEmail, PodeEnviarEmail);

            CarregarAnexoCommand = new DelegateCommand(CarregarAnexo);

            RemoverAnexoCommand = new DelegateCommand<object>(RemoverItemLista);
        }

        #endregion Constructor

        #region Properties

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

        public Lista<PessoaMalaDiretaDto> Itens
        {
            get => GetProperty(() => Itens);
            set => SetProperty(() => Itens, value);
        }

        public EmailModeloDto Modelo
        {
            get => GetProperty(() => Modelo);
            set => SetProperty(() => Modelo, value, () =>
            {
                // DescricaoModelo and ModeloInformado are derived from Modelo, so the view must be
                // told they changed too.
                RaisePropertiesChanged(() => DescricaoModelo, () => ModeloInformado);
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
        /// Relies on ProjectedAsViewModel having created Anexos.
        /// </summary>
        protected void RemoverItemLista(object obj)
        {
            Anexos.Remover(obj as AnexoEmail);
        }

        #endregion Properties

        #region Commands

        /// <summary>
        /// A new parameter is built on each read. Picking a model copies its reply address, subject
        /// and body into editable properties, and those edited values, not the stored model, are
        /// what EnviarEmail sends.
        /// </summary>
        public ISelecaoCommandParameter ModeloEmailCommandParameter =>
                new SelecaoCommandParameter<EmailModeloDto>("EmailModeloListaView",
                    modelo =>
                    {
                        Modelo = modelo;
                        EmailParaResposta = modelo.EmailParaResposta;
                        Assunto = modelo.Assunto;
                        CorpoEmail = modelo.Corpo;
                    }, true);

        public ICommand EnviarEmailCommand { get; set; }

        public ICommand CarregarAnexoCommand { get; set; }

        public ICommand RemoverAnexoCommand { get; set; }

        public DelegateCommand RemoverTipoCommand { get; set; }
        #endregion Commands

        #region Private Methods

        private void CarregarAnexo()
        {
            // Cancelling the dialog leaves the attachment list unchanged. On OK the full path is
            // kept for reading the file and the safe file name for display.
            OpenFileDialog ofd = new OpenFileDialog { FileName = string.Empty, Title = "Selecione um anexo" };

            if (ofd.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            AnexoEmail anexo = new AnexoEmail(ofd.FileName, ofd.SafeFileName);
            AdicionarAnexo(anexo);
        }

        #endregion

        #region Public Methods

        public void AdicionarAnexo(AnexoEmail anexo)
        {
            Anexos.Adicionar(anexo);
        }

        #endregion

        #region Private Methods

        private EnvioEmailServiceFactory ObterEnvioEmailService(ConfiguracaoEmailDto configuracaoEmail, DadosEmail dadosEmail)
        {
            // The builder needs a real model, so a null-object model aborts before anything is
            // built. The exception is caught by the per-recipient EnviarEmail and shown as a
            // dialog.
            if (configuracaoEmail.ModeloEmail.Is<EmailModeloDtoNull>())
            {
                throw new Exception($"Verifique as configurações de modelo de e-mail!");
            }

            // When EnviarCopiaRemetente is set, the sender's own account receives a blind copy.
            // Otherwise an empty address is passed.
            var copiaRemetente = configuracaoEmail.EnviarCopiaRemetente ? configuracaoEmail.UsuarioEmail : string.Empty;

            EnvioEmailServiceFactory factory = new EnvioEmailServiceFactory()
                .SetarServidorSmtp(configuracaoEmail.ServidorSmtp)
                .SetarAssunto(configuracaoEmail.ModeloEmail.Assunto)
                .SetarEmailRemetenteParaResposta(configuracaoEmail.ModeloEmail.EmailParaResposta, dadosEmail.NomeEmpresa)
                .SetarEmailCopiaOculta(copiaRemetente, dadosEmail.NomeEmpresa)
                .SetarEmailRemetente(configuracaoEmail.UsuarioEmail, dadosEmail.NomeEmpresa)
                .AdicionarDestinatarios(dadosEmail.EmailPessoa, dadosEmail.NomePessoa)
                .SetarMensagem(configuracaoEmail.ModeloEmail.Corpo)
                .SetarPorta(configuracaoEmail.PortaEmail)
                .SetarSenha(configuracaoEmail.SenhaEmail)
                .SetarUsaSsl(configuracaoEmail.UsaSsl)
                .SetarIgnorarCertificadoInvalido(configuracaoEmail.IgnorarCertificadoInvalido);

            // Null entries are skipped. Every recipient's message receives the same attachments,
            // because each call rebuilds the factory from the current list.
            foreach (var anexo in Anexos.Itens.Where(x => x.IsNotNull()))
            {
                factory.AdicionarAnexo(anexo.CaminhoArquivo, anexo.NomeArquivo);
            }

            return factory;
        }

        private ConfiguracaoEmailDto ObterConfiguracoesEmail()
        {
            // Returns the server's single e-mail configuration, whose SMTP server, port,
            // credentials and SSL flags drive every send.
            return _service.Canal<IConfiguracaoModuleService, ConfiguracaoEmailDto>(x => x.ObterConfiguracaoEmail());
        }

        #endregion Private Methods

        #region Private Methods

        public override void ProjectedAsViewModel()
        {
            // Both dates start one day ahead of the current time. This method also creates Anexos,
            // which the attachment methods and the builder depend on.
            DataInicial = DateTime.Now.AddDays(1);

            DataFinal = DateTime.Now.AddDays(1);

            Anexos = new Lista<AnexoEmail>();
        }

        private bool PodeEnviarEmail()
        {
            return !string.IsNullOrWhiteSpace(Assunto);
        }

        private Task<IEnumerable<PessoaMalaDiretaDto>> ObterPessoaMalaDiretaAgendamento(DateTime dataInicial,
            DateTime dataFinal)
        {
            // The service call yields a Task, which the batch send awaits. The date range is
            // passed through unchanged.
            return
                _service.Canal<IRelacionamentoClienteModuleService,
                        Task<IEnumerable<PessoaMalaDiretaDto>>>(
                    service => service.ObterPessoaMalaDiretaAgendamento(dataInicial, dataFinal));
        }

        private async Task EnviarEmail()
        {
            try
            {
                // Reset before each batch so counts from an earlier run don't carry over.
                _quantidadeDeEmailsEnviadosComSucesso = 0;

                LoaderProcessoService.MostrarLoader("Enviando e-mail...");

                var configuracaoEmail = ObterConfiguracoesEmail();

                // Subject, reply address and body come from the edited screen fields, while
                // Descricao and ToText still come from the selected Modelo. If Modelo is not set,
                // the resulting exception reaches the outer catch.
                configuracaoEmail.ModeloEmail = new EmailModeloDto
                {
                    Descricao = Modelo.Descricao,
                    EmailParaResposta = EmailParaResposta,
                    Assunto = Assunto,
                    Corpo = CorpoEmail,
                    ToText = Modelo.ToText
                };
                
                // Recipients are loaded before the SMTP server is checked, so the server query
                // runs even when the configuration is incomplete.
                var pessoaMalaDireta = await ObterPessoaMalaDiretaAgendamento(DataInicial, DataFinal);

                if (string.IsNullOrEmpty(configuracaoEmail.ServidorSmtp))
                {
                    throw new Exception("Acesse Configurações/Auxiliar para configurar os dados do servidor de envio de e-mail.");
                }

                var semEmailNoCadastro = new List<string>();

                foreach (var pessoa in pessoaMalaDireta)
                {
                    using (var memoryStream = new MemoryStream())
                    {
                        var p = pessoa;

                        // People with no address are collected by name for the summary dialog
                        // instead of being sent to.
                        if (string.IsNullOrEmpty(p.Email))
                        {
                            semEmailNoCadastro.Add(p.Nome);

                            continue;
                        }

                        await EnviarEmail(configuracaoEmail, DadosEmail.Criar()
                            .ComNomeEmpresa(DadosSistema.EmpresaLogada.Nome)
                            .ComNomePessoa(p.Nome)
                            .ComEmailPessoa(p.Email)
                            .Build());

                        // If nothing has succeeded yet after this send, the whole batch stops. A
                        // failure on the first addressable person ends the run, but once one send
                        // has succeeded, later failures do not. The early return skips both
                        // summary dialogs, although finally still hides the loader.
                        if (_quantidadeDeEmailsEnviadosComSucesso == 0)
                        {
                            return;
                        }
                    }
                }

                if (semEmailNoCadastro.Count > 0)
                {
                    if (semEmailNoCadastro.Count == 1)
                    {
                        // Aggregate appends each name followed by a newline to the prefix. Names
                        // "Ana" and "Bruno" would give the plural prefix, then "Ana", a newline,
                        // "Bruno" and a newline.
                        DialogoFactory.MostrarDialogoConfirma(semEmailNoCadastro.Aggregate("Não foi possível enviar para o seguinte destinatário, pois está sem endereço de e-mail principal: \n", (current, s) => current + s + Environment.NewLine));
                    }
                    else
                    {
                        DialogoFactory.MostrarDialogoConfirma(semEmailNoCadastro.Aggregate("Não foi possível enviar e-mail para os seguintes destinatários, pois estão sem endereço de e-mail principal: \n", (current, s) => current + s + Environment.NewLine));
                    }
                }

                if (_quantidadeDeEmailsEnviadosComSucesso > 0)
                {
                    // A count of 1 gives the singular text, and 3 gives "E-mail enviado com
                    // sucesso para 3 destinatários.".
                    var msg = _quantidadeDeEmailsEnviadosComSucesso == 1 ? "E-mail enviado com sucesso." 
                        : $"E-mail enviado com sucesso para {_quantidadeDeEmailsEnviadosComSucesso} destinatários.";

                    DialogoFactory.MostrarDialogoConfirma(msg);
                }
            }
            catch (Exception ex)
            {
                // Configuration, query and missing-SMTP errors end the batch here, while
                // per-recipient send errors are handled inside the other overload.
                ex.ShowLastException();
            }
            finally
            {
                // Runs on normal completion, on the early return and after errors, so the loader
                // never stays visible.
                LoaderProcessoService.EsconderLoader();
            }
        }

        public async Task EnviarEmail(ConfiguracaoEmailDto configuracaoEmail, DadosEmail dadosEmail)
        {
            try
            {
                // SetCurrent must come before Create, which builds the service from the factory
                // just registered.
                EmailServiceFactory.SetCurrent(ObterEnvioEmailService(configuracaoEmail, dadosEmail));
                _envioEmailService = EmailServiceFactory.Create();
                await _envioEmailService.Enviar();
                // Reached only if Enviar completes without throwing.
                _quantidadeDeEmailsEnviadosComSucesso++;
            }
            catch (Exception exception)
            {
                // The error is shown and swallowed, so the caller's loop continues unless no send
                // has succeeded yet.
                DialogoFactory.MostrarDialogoConfirma(exception.Message);
            }
            finally
            {
                _envioEmailService?.Dispose();
            }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Any DTO that is not an EmailModeloDto is ignored, and only e-mail models are handed
            // to the base class.
            if (!(dto is EmailModeloDto emailModeloDto))
            {
                return;
            }

            base.AtualizarDto(ref emailModeloDto);
        }

        #endregion Private Methods

        #region Validação de Campos

        /// <summary>
        /// With AllowEmptyStrings false, the Required rule fails on the empty string that the
        /// getter returns when no real model is selected.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Modelo' é obrigatório.")]
        public string DescricaoModelo
        {
            get
            {
                // Both a null Modelo and the null-object EmailModeloDtoNull count as no model.
                if (!Modelo.Is<EmailModeloDtoNull>() && !Modelo.IsNull())
                {
                    return Modelo.Descricao;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// True only when DescricaoModelo is non-empty, that is, when a real model with a
        /// description is set.
        /// </summary>
        public bool ModeloInformado => !string.IsNullOrEmpty(DescricaoModelo);
        #endregion
    }
}
