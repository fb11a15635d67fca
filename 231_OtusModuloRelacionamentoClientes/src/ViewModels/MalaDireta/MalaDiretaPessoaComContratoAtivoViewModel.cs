/*
 * Sends a mass e-mail, one message per person, to the people returned as having an active
 * contract. The user picks a template from a selection list, which fills the editable reply-to,
 * subject and body fields, and can add or remove file attachments. On send, the view model loads
 * the SMTP settings and the people through the service channel. It then builds one sender per
 * recipient from the edited template and every attachment, counts successes in a shared field and
 * ends with summary dialogs.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.DesingPattern.Dependecy;
using MelriRa.Infrastructure.Crosscutting.Email;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces.EnvioEmail;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Validation;
using MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Resources;
using Otus.Infraestrutura.Models;
using Application = System.Windows.Forms.Application;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;

namespace Otus.Modulo.RelacionamentoClientes.ViewModels.MalaDireta
{
    public class MalaDiretaPessoaComContratoAtivoViewModel : MalaDiretaBase
    {
        public MalaDiretaPessoaComContratoAtivoViewModel(MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo.EmailModeloDto dto)
            : base(dto)
        {
            _service = Otus.Infraestrutura.Models.DadosSistema.GetService();
            // The command's can-execute check is PodeEnviarEmail, which looks only at the subject;
            // the template is not part of it.
            EnviarEmailCommand = new AsyncCommand(EnviarEmail, () => PodeEnviarEmail());
            CarregarAnexoCommand = new DelegateCommand(CarregarAnexo);
            RemoverAnexoCommand = new DelegateCommand<object>(RemoverItemLista);
        }

        #region [ Properties ]

        private readonly IWService _service;
        private IEnvioEmailService _envioEmailService;
        /// <summary>
        /// Shared between the two EnviarEmail methods: the batch resets it to zero and each
        /// successful single send adds one. The batch reads it to stop early and to build the
        /// summary.
        /// </summary>
        private int _quantidadeDeEmailsEnviadosComSucesso;
        public MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo.EmailModeloDto Modelo
        {
            get { return GetProperty(() => Modelo); }
            set
            {
                // DescricaoModelo and ModeloInformado are computed from Modelo and have no
                // setters, so they are notified here whenever Modelo changes.
                SetProperty(() => Modelo, value, () =>
                                                    {
                                                        RaisePropertiesChanged(() => DescricaoModelo, () => ModeloInformado);
                                                    });
            }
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

        public ISelecaoCommandParameter ModeloEmailCommandParameter
        {
            // A new parameter is built on every read. When the user picks a template in the list
            // view, the template is stored and its reply-to, subject and body are copied into the
            // editable fields, so later edits leave the template's own strings untouched.
            get
            {
                return new SelecaoCommandParameter<EmailModeloDto>("EmailModeloListaView",
                                                                   (modelo) =>
                                                                   {
                                                                       Modelo = modelo;
                                                                       EmailParaResposta = modelo.EmailParaResposta;
                                                                       Assunto = modelo.Assunto;
                                                                       CorpoEmail = modelo.Corpo;
                                                                   },
                                                                   true);
            }
        }

        /// <summary>
        /// The Required rule fails while this is empty, which holds until a real template with a
        /// non-empty description is set.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Modelo' é obrigatório.")]
        public string DescricaoModelo
        {
            get
            {
                // Both the null-object template type and a null reference map to an empty
                // description, so neither counts as chosen.
                return Modelo.Is<EmailModeloDtoNull>()
                    ? string.Empty
                    : Modelo.IsNull()? string.Empty : Modelo.Descricao;
            }
        }
        public bool ModeloInformado
        {
            get { return !string.IsNullOrEmpty(DescricaoModelo); }
        }
        #endregion

        #region [ Commmands ]

        public ICommand EnviarEmailCommand { get; set; }

        public ICommand CarregarAnexoCommand { get; set; }

        public ICommand RemoverAnexoCommand { get; set; }

        #endregion

        #region [ Overrides ]

        public override void ProjectedAsViewModel()
        {
            Modelo = Modelo;
            // Anexos is replaced by a fresh empty list on each projection, dropping any
            // attachments added before.
            Anexos = new Lista<AnexoEmail>();
        }

        #endregion

        #region [ Private Methods ]

        private bool PodeEnviarEmail()
        {
            // A subject of only whitespace counts as missing; body, reply-to and template are not
            // checked.
            return !string.IsNullOrWhiteSpace(Assunto);
        }

        private async Task EnviarEmail()
        {
            try
            {
                // Reset before anything else so the early-stop check and the summary count only
                // this batch.
                _quantidadeDeEmailsEnviadosComSucesso = 0;
                LoaderProcessoService.MostrarLoader("Enviando e-mail...");

                var configuracaoEmail = ObterConfiguracoesEmail();

                // The template sent is rebuilt from the edited fields; only the description and
                // ToText come from Modelo, so Modelo must be set at this point.
                configuracaoEmail.ModeloEmail = new EmailModeloDto
                                                {
                                                    Descricao = Modelo.Descricao,
                                                    EmailParaResposta = EmailParaResposta,
                                                    Assunto = Assunto,
                                                    Corpo = CorpoEmail,
                                                    ToText = Modelo.ToText
                                                };

                // People are loaded before the SMTP check, so a missing server setting is reported
                // only after this call returns.
                var pessoas = await ObterPessoasComContratoAtivo();

                if (string.IsNullOrEmpty(configuracaoEmail.ServidorSmtp))
                {
                    // Caught below and passed to HelperException, and the loader is still hidden
                    // in finally.
                    throw new Exception("Acesse Configurações/Auxiliar para configurar os dados do servidor de envio de e-mail.");
                }

                var semEmailNoCadastro = new List<string>();

                foreach (var pessoa in pessoas)
                {
                    using (var stream = new MemoryStream())
                    {
   
                        // People without a principal address are collected for the final warning
                        // and are not sent to.
                        if (string.IsNullOrEmpty(pessoa.EmailPrincipal.Endereco))
                        {
                            semEmailNoCadastro.Add(pessoa.Nome);
                            // Runs on every skip and removes the first entry with exactly that
                            // name, so that name is left out of the warning; for example, if it is
                            // the only missing name, the list ends up empty.
                            semEmailNoCadastro.Remove("Cliente Consumidor");
                            continue;
                        }

                        // ReSharper disable once PossibleNullReferenceException
                        await
                            EnviarEmail(
                                        configuracaoEmail,
                                        DadosEmail.Criar()
                                                  .ComNomeEmpresa(DadosSistema.EmpresaLogada.Nome)
                                                  .ComNomePessoa(pessoa.Nome)
                                                  .ComEmailPessoa(pessoa.EmailPrincipal.Endereco)
                                                  .Build());

                        // The counter only grows, so this stops the batch only while no send has
                        // succeeded yet. If the first person attempted fails, nothing else is
                        // tried and no summary appears; after one success, later failures are
                        // passed over and the loop goes on.
                        if (_quantidadeDeEmailsEnviadosComSucesso == 0)
                        {
                            return;
                        }
                    }
                }

                if (semEmailNoCadastro.Count > 0)
                {
                    // Aggregate appends each name and a newline to the message; the two branches
                    // differ only in singular or plural wording.
                    if (semEmailNoCadastro.Count == 1)
                    {
                        DialogoFactory.MostrarDialogoConfirma(semEmailNoCadastro.Aggregate("Não foi possível enviar para o seguinte destinatário, pois está sem endereço de e-mail principal: \n", (current, s) => current + (s + Environment.NewLine)));
                    }
                    else
                    {
                        DialogoFactory.MostrarDialogoConfirma(semEmailNoCadastro.Aggregate("Não foi possível enviar e-mail para os seguintes destinatários, pois estão sem endereço de e-mail principal: \n", (current, s) => current + (s + Environment.NewLine)));
                    }
                }

                if (_quantidadeDeEmailsEnviadosComSucesso > 0)
                {
                    // Example: 3 successes give the plural message with 3; exactly 1 gives the
                    // short message; 0 shows nothing.
                    DialogoFactory.MostrarDialogoConfirma(_quantidadeDeEmailsEnviadosComSucesso == 1
                                                              ? "E-mail enviado com sucesso."
                                                              : string.Format("E-mail enviado com sucesso para {0} destinatários.", _quantidadeDeEmailsEnviadosComSucesso));
                }
            }
            catch (Exception exception)
            {
                HelperException.ShowLastException(exception);
            }
            finally
            {
                // Runs on the early return as well, so the loader is hidden on every path.
                LoaderProcessoService.EsconderLoader();
            }
        }

        public async Task EnviarEmail(ConfiguracaoEmailDto configuracaoEmail, DadosEmail dadosEmail)
        {
            try
            {
                // This recipient's builder is registered with EmailServiceFactory, and the service
                // used for sending is then obtained from Create.
                EmailServiceFactory.SetCurrent(ObterEnvioEmailService(configuracaoEmail, dadosEmail));

                _envioEmailService = EmailServiceFactory.Create();

                await _envioEmailService.Enviar();

                // Only reached when Enviar completes without throwing; the batch relies on this
                // count to decide whether to continue.
                _quantidadeDeEmailsEnviadosComSucesso++;
            }
            catch (Exception e)
            {
                // The failure is shown and swallowed, so the caller sees no exception and learns
                // of it only through the unchanged counter.
                DialogoFactory.MostrarDialogoConfirma(e.Message);
            }
            finally
            {
                // The service is disposed after each attempt, whether the send succeeded or not.
                _envioEmailService?.Dispose();
            }
        }

        public void AdicionarAnexo(AnexoEmail anexo)
        {
            Anexos.Adicionar(anexo);
        }

        private EnvioEmailServiceFactory ObterEnvioEmailService(ConfiguracaoEmailDto configuracaoEmail, DadosEmail dadosEmail)
        {
            // Rejects the null-object template type with an exception, which the single-send
            // method turns into a dialog.
            if (configuracaoEmail.ModeloEmail.Is<EmailModeloDtoNull>())
            {
                throw new Exception("Verifique as configurações de modelo de e-mail!");
            }

            // A blind copy goes to the configured sender account only when EnviarCopiaRemetente is
            // set; otherwise an empty address is passed.
            var emailCopiaOculta = configuracaoEmail.EnviarCopiaRemetente ? configuracaoEmail.UsuarioEmail : string.Empty;
            // The sender is the configured account, while replies go to the template's reply-to
            // address. Both show the company name, and the only recipient is the person in
            // dadosEmail.
            var retorno = new EnvioEmailServiceFactory()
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
            foreach (var anexo in Anexos.Itens.Where(x => x.IsNotNull()))
            {
                retorno.AdicionarAnexo(anexo.CaminhoArquivo, anexo.NomeArquivo);
            }

            return retorno;
        }

        private ConfiguracaoEmailDto ObterConfiguracoesEmail()
        {
            // Fetched synchronously through the service channel on each send.
            return _service.Canal<IConfiguracaoModuleService, ConfiguracaoEmailDto>(x => x.ObterConfiguracaoEmail());
        }

        private async Task<IEnumerable<PessoaDto>> ObterPessoasComContratoAtivo()
        {
            return await _service.Canal<IRelacionamentoClienteModuleService, Task<IEnumerable<PessoaDto>>>(service => service.ObterPessoasComContratoAtivo());
        }

        protected void RemoverItemLista(object obj)
        {
            // A parameter that is not an AnexoEmail reaches Remover as null.
            Anexos.Remover(obj as AnexoEmail);
        }

        private void CarregarAnexo()
        {
            var openFileDialog = new OpenFileDialog
            {
                FileName = "",
                Title = "Selecione um anexo"
            };

            if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            // The full path is kept for reading the file, and the short name is used as the
            // attachment's name.
            var anexo = new AnexoEmail(openFileDialog.FileName, openFileDialog.SafeFileName);
            AdicionarAnexo(anexo);
        }
        #endregion

        #region [ Overrides ]
        public override void AtualizarDto<T>(ref T dto)
        {
            var x = dto as MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo.EmailModeloDto;

            // Any DTO that is not an EmailModeloDto is ignored and left unchanged.
            if (x.IsNull())
            {
                return;
            }
            base.AtualizarDto<MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo.EmailModeloDto>(ref x);
        }

        #endregion
    }
}
