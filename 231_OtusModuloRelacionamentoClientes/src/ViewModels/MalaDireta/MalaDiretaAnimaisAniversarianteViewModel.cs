/*
 * View model for a mass e-mail sent to the owners of the animals that the relationship-client
 * service returns for a date period. The user picks a template, whose reply address, subject and
 * body are copied into editable fields, adjusts the attachments, and runs EnviarEmailCommand. The
 * private EnviarEmail checks the period, loads the SMTP configuration and the animal list, then
 * calls the public EnviarEmail overload once per owner who has an address. That overload builds a
 * sender through ObterEnvioEmailService, sends, and raises the shared success counter that the
 * loop reads. A loader stays visible for the whole run and is hidden in finally, and the results
 * are reported in dialogs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Email;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces.EnvioEmail;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Tasks;
using MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail;
using Otus.Infraestrutura.Models;
using MelriRa.Infrastructure.Crosscutting.Dto;
using HorizontalAlignment = System.Windows.HorizontalAlignment;


namespace Otus.Modulo.RelacionamentoClientes.ViewModels.MalaDireta
{
    public class MalaDiretaAnimaisAniversarianteViewModel : MalaDiretaBase
    {
        private readonly IWService _service;
        private IEnvioEmailService _envioEmailService;
        /// <summary>
        /// Reset to zero at the start of each run and incremented only by the public EnviarEmail
        /// overload after a send completes; both the stop check in the loop and the closing summary
        /// read it.
        /// </summary>
        private int _quantidadeDeEmailsEnviadosComSucesso;

        public ICommand EnviarEmailCommand { get; set; }
        public ICommand CarregarAnexoCommand { get; set; }
        public ICommand RemoverAnexoCommand { get; set; }

        public MalaDiretaAnimaisAniversarianteViewModel(EmailModeloDto dto)
            : base(dto)
        {
            _service = DadosSistema.GetService();
            // The send command is enabled only while PodeEnviarEmail holds, that is, while the
            // subject has non-whitespace text; the period and the template are checked elsewhere.
            EnviarEmailCommand = new AsyncCommand(EnviarEmail, PodeEnviarEmail);
            CarregarAnexoCommand = new DelegateCommand(CarregarAnexo);
            RemoverAnexoCommand = new DelegateCommand<object>(RemoverItemLista);
        }

        public Lista<AnimalAniversarianteDto> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        public DateTime DataInicial
        {
            get { return GetProperty(() => DataInicial); }
            set { SetProperty(() => DataInicial, value); }
        }

        public DateTime DataFinal
        {
            get { return GetProperty(() => DataFinal); }
            set { SetProperty(() => DataFinal, value); }
        }

        public EmailModeloDto Modelo
        {
            get { return GetProperty(() => Modelo); }
            // DescricaoModelo and ModeloInformado are computed from Modelo, so their change
            // notifications are raised here so that bindings refresh.
            set { SetProperty(() => Modelo, value, () => RaisePropertiesChanged(() => DescricaoModelo, () => ModeloInformado)); }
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
            // A new parameter is built on every read. When a template is chosen in the list view,
            // its reply address, subject and body overwrite the editable fields, and the user may
            // change them before sending.
            get
            {
                return new SelecaoCommandParameter<EmailModeloDto>("EmailModeloListaView"
                                                                 , modelo =>
                {
                    Modelo = modelo;
                    EmailParaResposta = modelo.EmailParaResposta;
                    Assunto = modelo.Assunto;
                    CorpoEmail = modelo.Corpo;
                }
                                                                 , true);
            }
        }

        /// <summary>
        /// The validation rule sits on this computed text, so a missing template counts as an
        /// empty, invalid value.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Modelo' é obrigatório.")]
        public string DescricaoModelo
        {
            // A null Modelo and the EmailModeloDtoNull placeholder type both give an empty
            // description, which makes ModeloInformado false.
            get { return HelperObject.Is<EmailModeloDtoNull>(Modelo) || HelperObject.IsNull(Modelo) ? string.Empty : Modelo.Descricao; }
        }

        public bool ModeloInformado
        {
            get { return !string.IsNullOrEmpty(DescricaoModelo); }
        }

        public override void ProjectedAsViewModel()
        {
            // Sets the period to the whole current month: in a 30-day month DataInicial becomes
            // day 1 and DataFinal day 30, and DaysInMonth also gives the right last day of
            // February in leap years. The attachment list starts empty.
            DateTime dataCorrente = DateTime.Today;
            DataInicial = new DateTime(dataCorrente.Year, dataCorrente.Month, 1);
            DataFinal = new DateTime(dataCorrente.Year, dataCorrente.Month, DateTime.DaysInMonth(dataCorrente.Year, dataCorrente.Month));
            Anexos = new Lista<AnexoEmail>();
        }

        private bool PodeEnviarEmail()
        {
            return !string.IsNullOrWhiteSpace(Assunto);
        }

        [SuppressMessage("ReSharper", "ExceptionNotDocumented")]
        private async Task EnviarEmail()
        {
            try
            {
                if (!PeriodoInformadoValido())
                {
                    return;
                }

                // The counter is reset on each run so that the stop check and the summary count
                // only this run's sends.
                _quantidadeDeEmailsEnviadosComSucesso = 0;

                LoaderProcessoService.MostrarLoader("Enviando e-mail...");

                ConfiguracaoEmailDto configuracaoEmail = ObterConfiguracoesEmail();
                // A new template is built from the edited fields, so what the user typed is sent
                // rather than the stored template; Descricao and ToText still come from the
                // selected Modelo.
                configuracaoEmail.ModeloEmail = new EmailModeloDto { Descricao = Modelo.Descricao, EmailParaResposta = EmailParaResposta, Assunto = Assunto, Corpo = CorpoEmail, ToText = Modelo.ToText };

                // The ordering argument 1 is passed to the service unchanged.
                var animaisAniversariantes = await ObterAnimaisAniversariantes(DataInicial, DataFinal, 1);

                // Exceptions thrown here go to the catch below, which shows them through
                // HelperException, and the finally still hides the loader.
                if (string.IsNullOrEmpty(configuracaoEmail.ServidorSmtp))
                {
                    throw new Exception("Acesse Configurações/Auxiliar para configurar os dados do servidor de envio de e-mail.");
                }

                List<string> semEmailNoCadastro = new List<string>();

                foreach (var _ in animaisAniversariantes)
                {
                    using (var stream = new MemoryStream())
                    {
                        // Owners without an address are sent nothing; their names are collected
                        // for a single report after the loop.
                        if (string.IsNullOrEmpty(_.Email))
                        {
                            semEmailNoCadastro.Add(_.NomeProprietario);
                            continue;
                        }

                        // Each message has one recipient, the owner, and the logged company's name
                        // is used as the display name for the sender, reply and blind-copy
                        // addresses. Send errors are handled inside the overload and do not escape
                        // here.
                        await EnviarEmail(configuracaoEmail, DadosEmail.Criar().ComNomeEmpresa(DadosSistema.EmpresaLogada.Nome)
                                                                             .ComNomePessoa(_.NomeProprietario)
                                                                             .ComEmailPessoa(_.Email)
                                                                             .Build());

                        // If the first message sent fails, the counter is still zero and the run
                        // ends here, skipping both summary dialogs. Once one send has succeeded,
                        // later failures no longer stop the loop.
                        if (_quantidadeDeEmailsEnviadosComSucesso == 0)
                        {
                            return;
                        }
                    }
                }

                if (semEmailNoCadastro.Count > 0)
                {
                    String mensagem;
                    if (semEmailNoCadastro.Count == 1)
                    {
                        // Each name is appended followed by a newline; this branch and the next
                        // differ only in the singular or plural heading.
                        mensagem = semEmailNoCadastro.Aggregate("Não foi possível enviar para o seguinte destinatário, pois está sem endereço de e-mail principal: \n", (current, s) => current + s + Environment.NewLine);
                    }
                    else
                    {
                        mensagem = semEmailNoCadastro.Aggregate("Não foi possível enviar e-mail para os seguintes destinatários, pois estão sem endereço de e-mail principal: \n", (current, s) => current + s + Environment.NewLine);
                    }
                    DialogoFactory.MostrarDialogoConfirma(mensagem, false, HorizontalAlignment.Center);
                }

                // The success message is singular for one send and otherwise includes the count;
                // for example, 3 sends produce "...para 3 destinatários."
                if (_quantidadeDeEmailsEnviadosComSucesso > 0)
                {
                    String mensagem;
                    if(_quantidadeDeEmailsEnviadosComSucesso == 1)
                    {
                        mensagem = "E-mail enviado com sucesso.";
                    }
                    else
                    {
                        mensagem = $"E-mail enviado com sucesso para {_quantidadeDeEmailsEnviadosComSucesso} destinatários.";
                    }
                    DialogoFactory.MostrarDialogoConfirma(mensagem, false, HorizontalAlignment.Center);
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
        /// A failure is shown as a dialog with the exception message and is not rethrown, so
        /// callers learn of success only through the counter. The service is disposed in finally
        /// whether or not the send worked.
        /// </summary>
        public async Task EnviarEmail(ConfiguracaoEmailDto configuracaoEmail, DadosEmail dadosEmail)
        {
            try
            {
                // Registers this recipient's configured factory as the current one, so that the
                // Create call on the next line builds the sender from it.
                EmailServiceFactory.SetCurrent(ObterEnvioEmailService(configuracaoEmail, dadosEmail));
                _envioEmailService = EmailServiceFactory.Create();
                
                await _envioEmailService.Enviar();
                _quantidadeDeEmailsEnviadosComSucesso++;
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
            }
            finally
            {
                _envioEmailService?.Dispose();
            }
        }

        public void AdicionarAnexo(AnexoEmail anexo)
        {
            Anexos.Adicionar(anexo);
        }

        private EnvioEmailServiceFactory ObterEnvioEmailService(ConfiguracaoEmailDto configuracaoEmail, DadosEmail dadosEmail)
        {
            if (HelperObject.Is<EmailModeloDtoNull>(configuracaoEmail.ModeloEmail)) {
                throw new Exception("Verifique as configurações de modelo de e-mail!");
            }

            // When EnviarCopiaRemetente is set, the sending account's own address receives a blind
            // copy; otherwise an empty address is passed.
            string emailCopiaOculta = configuracaoEmail.EnviarCopiaRemetente ? configuracaoEmail.UsuarioEmail : string.Empty;

            var imagem = new EnvioEmailServiceFactory()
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

            // Null entries in the attachment list are skipped, and each remaining file is attached
            // by its full path and its name.
            foreach (var item in Anexos.Itens.Where(x => HelperObject.IsNotNull(x)))
            {
                imagem.AdicionarAnexo(item.CaminhoArquivo, item.NomeArquivo);
            }

            return imagem;
        }

        private ConfiguracaoEmailDto ObterConfiguracoesEmail()
        {
            return _service.Canal<IConfiguracaoModuleService, ConfiguracaoEmailDto>(x => x.ObterConfiguracaoEmail());
        }

        private Task<IEnumerable<AnimalAniversarianteDto>> ObterAnimaisAniversariantes(DateTime dataInicial, DateTime dataFinal, int ordenacao)
        {
            // The service call itself returns the task, and the caller awaits it.
            return _service.Canal<IRelacionamentoClienteModuleService, Task<IEnumerable<AnimalAniversarianteDto>>>(service => service.ObterAnimaisAniversariantes(dataInicial, dataFinal, ordenacao));
        }

        private bool PeriodoInformadoValido()
        {
            // For an invalid period a warning dialog is shown here, and returning false tells the
            // caller to stop before anything is loaded or sent.
            if (PeriodoAniversario.Valido(DataInicial, DataFinal))
            {
                return true;
            }
            DialogoFactory.MostrarDialogoConfirma("Atenção: A data inicial não pode ser posterior à data final. Por favor, corrija o intervalo para continuar.", false, HorizontalAlignment.Center);
            return false;
        }

        protected void RemoverItemLista(object obj)
        {
            // Because of the as cast, a parameter that is not an AnexoEmail reaches Remover as
            // null.
            var anexo = obj as AnexoEmail;
            Anexos.Remover(anexo);
        }

        private void CarregarAnexo()
        {
            OpenFileDialog file = new OpenFileDialog { FileName = "", Title = "Selecione um anexo"};
            if (file.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // FileName holds the full path used to read the file, and SafeFileName holds only the
            // file name without its folder.
            var anexo = new AnexoEmail(file.FileName, file.SafeFileName);
            AdicionarAnexo(anexo);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Only EmailModeloDto values are passed to the base update; any other type leaves dto
            // unchanged.
            if (!(dto is EmailModeloDto anexoDto))
            {
                return;
            }

            base.AtualizarDto(ref anexoDto);
        }
    }
}
