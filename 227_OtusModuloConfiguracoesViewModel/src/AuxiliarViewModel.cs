/*
 * Edits the auxiliary settings: e-mail sending, credit lookup, WhatsApp messages, automatic
 * WhatsApp notices, cashback notices and mobile printing. It wraps an AuxiliarDto in one editor
 * view model per field, builds them in ProjectedAsViewModel, and copies them back into a
 * ConfiguracaoDto in AtualizarDto. The ConfiguracaoClient passed to the constructor feeds the
 * WhatsApp sub-view model and the mobile printing IP. ProjectedAsViewModel must run before
 * AtualizarDto or the test commands, because only it assigns the field editors. AtualizarDto also
 * sends changed order-status automations straight to the service, and it does this synchronously.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp;
using MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;
using Otus.Modulo.Configuracoes.ViewModels.Tipos;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo;
using MelriRa.Application.Main.Dto.Cadastros.StatusDavOsCadastros;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    /// <summary>
    /// Each editable setting is an editor view model whose Dto holds the current value.
    /// AtualizarDto reads the values from these editors, not from the wrapped AuxiliarDto.
    /// </summary>
    public class AuxiliarViewModel : ViewModelDtoBase<AuxiliarDto>
    {
        /// <summary>
        /// Client-side configuration used to decide whether mobile printing starts enabled and to
        /// seed its IP. Only the parameterless constructor leaves it unassigned.
        /// </summary>
        protected readonly ConfiguracaoClient ConfiguracaoClientDto;
        /// <summary>
        /// Leaves ConfiguracaoClientDto, WhatsApp and both commands unset, so the members that use
        /// them depend on the other constructor.
        /// </summary>
        public AuxiliarViewModel()
        {

        }

        /// <summary>
        /// For example, diasValidadeCashback 30 sets ValidadeCashbackAtiva to true, while 0 or any
        /// negative value sets it to false. configuracaoClientDto is dereferenced for its WhatsApp
        /// part, so it must not be null.
        /// </summary>
        public AuxiliarViewModel(AuxiliarDto dto, ConfiguracaoClient configuracaoClientDto, int diasValidadeCashback = 0) : base(dto)
        {
            ValidadeCashbackAtiva = diasValidadeCashback > 0;
            ConfiguracaoClientDto = configuracaoClientDto;
            // The e-mail test receives the view model as its command parameter and reads the SMTP
            // fields from that argument, not from this instance.
            TestarEnvioEmailCommand = new DelegateCommand<AuxiliarViewModel>(TestarEnvioEmail);
            TestarEnvioMensagemWhatsAppCommand = new AsyncCommand(TestarEnvioMensagemWhatsApp);
            WhatsApp = new WhatsAppViewModel(configuracaoClientDto.WhatsApp);
        }

        /// <summary>
        /// Builds a one-off SMTP setup from the fields on screen, sending from the user e-mail back
        /// to the same address. It then sends a fixed test message and reports success or shows the
        /// exception. Being async void, it returns to the caller at the first await, and send
        /// errors are handled only by the catch below.
        /// </summary>
        private async void TestarEnvioEmail(AuxiliarViewModel auxiliarViewModel)
        {
            // The factory registered here is the one EmailServiceFactory.Create uses on the next
            // line, so the two calls must stay in this order.
            EmailServiceFactory.SetCurrent(new EnvioEmailServiceFactory()
                    .SetarServidorSmtp(auxiliarViewModel.ServidorSmtp.Valor)
                    .SetarAssunto("Teste de envio de e-mail")
                    .SetarEmailRemetente(auxiliarViewModel.UsuarioEmail.Valor, string.Empty)
                    .AdicionarDestinatarios(auxiliarViewModel.UsuarioEmail.Valor, auxiliarViewModel.UsuarioEmail.Valor)
                    .SetarMensagem("Teste de envio de e-mail")
                    .SetarPorta(auxiliarViewModel.PortaEmail.Valor)
                    .SetarSenha(auxiliarViewModel.SenhaEmail.Valor)
                    .SetarUsaSsl(auxiliarViewModel.UsaSsl.Valor)
                    .SetarIgnorarCertificadoInvalido(auxiliarViewModel.IgnorarCertificadoInvalido.Valor));

            var serviceEmail = EmailServiceFactory.Create();

            // The loader is shown before the try so that the finally block always hides it,
            // whether the send succeeds or fails.
            LoaderProcessoService.MostrarLoader("Enviando e-mail de teste...");
            try
            {
                await serviceEmail.Enviar();
                DialogoFactory.MostrarDialogoConfirma("E-mail enviado com sucesso!");
            }
            catch (Exception e)
            {
                e.ShowLastException();
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
                // The service is disposed in the finally block, so a failed send still releases
                // it.
                serviceEmail.Dispose();
            }
        }

        /// <summary>
        /// Asks the user for a phone number, then shares the configured WhatsApp message through
        /// the server whose IP is set in WhatsApp.Ip. The request uses the system proxy and the
        /// logged-in company's CPF/CNPJ. The returned task completes only after the continuation
        /// has shown its dialog.
        /// </summary>
        private async Task TestarEnvioMensagemWhatsApp()
        {
            string telefone = string.Empty;
            // The dialog writes the typed number into telefone through ref. Any result other than
            // OK, such as a cancel, ends the test without sending.
            if (DialogoFactory.MostrarDialogoEntradaString(ref telefone, "WhatsApp", "Informe o celular com DDD e número.", null, false, false, true, telefone, false, false) != System.Windows.MessageBoxResult.OK)
            {
                return;
            }

            if (string.IsNullOrEmpty(telefone))
            {
                // Because this is an async method, the throw faults the returned task instead of
                // showing a dialog here, and the AsyncCommand receives it.
                throw new Exception("Não será compartilhado. Telefone não informado.");
            }

            await WhatsAppService.Criar()
                .ComProxy(DadosSistema.ObterProxy())
                .ComTelefone(telefone)
                .ComMensagemWhatsApp(MensagemWhatsApp.Valor)
                .ComEnderecoServidor(WhatsApp.Ip.Valor)
                .ComCpfCnpjEmitente(DadosSistema.EmpresaLogada.CpfCnpj)
                .Compartilhar().ContinueWith(task =>
                {
                    // A failed share shows the exception and stops, so none of the confirmation
                    // dialogs below appear.
                    if (task.IsFaulted)
                    {
                        task.Exception.ShowLastException();
                        return;
                    }

                    // A non-empty result is shown exactly as returned, instead of the success
                    // text. Only an empty or null result produces the success message, for example
                    // "Compartilhado com sucesso com: 11999990000".
                    if (!string.IsNullOrEmpty(task.Result))
                    {
                        DialogoFactory.MostrarDialogoConfirma(task.Result);
                        return;
                    }
                    DialogoFactory.MostrarDialogoConfirma($"Compartilhado com sucesso com: {telefone}");
                });
        }

        /// <summary>
        /// Every property with this get/set pattern keeps its value in the DevExpress BindableBase
        /// property store, and SetProperty raises PropertyChanged only when the value changes.
        /// </summary>
        public TextoViewModel UsuarioEmail
        {
            get => GetProperty(() => UsuarioEmail);
            set => SetProperty(() => UsuarioEmail, value);
        }

        public SenhaViewModel SenhaEmail
        {
            get => GetProperty(() => SenhaEmail);
            set => SetProperty(() => SenhaEmail, value);
        }

        public InteiroViewModel PortaEmail
        {
            get => GetProperty(() => PortaEmail);
            set => SetProperty(() => PortaEmail, value);
        }

        public TextoViewModel ServidorSmtp
        {
            get => GetProperty(() => ServidorSmtp);
            set => SetProperty(() => ServidorSmtp, value);
        }

        public BoleanoViewModel UsaSsl
        {
            get => GetProperty(() => UsaSsl);
            set => SetProperty(() => UsaSsl, value);
        }

        public BoleanoViewModel EnviarCopiaRemetente
        {
            get => GetProperty(() => EnviarCopiaRemetente);
            set => SetProperty(() => EnviarCopiaRemetente, value);
        }

        public BoleanoViewModel EnviarEmailAutomaticamente
        {
            get => GetProperty(() => EnviarEmailAutomaticamente);
            set => SetProperty(() => EnviarEmailAutomaticamente, value);
        }

        public BoleanoViewModel IgnorarCertificadoInvalido
        {
            get => GetProperty(() => IgnorarCertificadoInvalido);
            set => SetProperty(() => IgnorarCertificadoInvalido, value);
        }

        public ComboBoxViewModel TipoAmbienteConsultaServicoCredito
        {
            get => GetProperty(() => TipoAmbienteConsultaServicoCredito);
            set => SetProperty(() => TipoAmbienteConsultaServicoCredito, value);
        }

        public TextoViewModel LoginConsultaServicoCredito
        {
            get => GetProperty(() => LoginConsultaServicoCredito);
            set => SetProperty(() => LoginConsultaServicoCredito, value);
        }

        public SenhaViewModel SenhaConsultaServicoCredito
        {
            get => GetProperty(() => SenhaConsultaServicoCredito);
            set => SetProperty(() => SenhaConsultaServicoCredito, value);
        }

        public TextoViewModel IdentificadorClienteConsultaServicoCredito
        {
            get => GetProperty(() => IdentificadorClienteConsultaServicoCredito);
            set => SetProperty(() => IdentificadorClienteConsultaServicoCredito, value);
        }

        public TextoObservacaoViewModel MensagemWhatsApp
        {
            get => GetProperty(() => MensagemWhatsApp);
            set => SetProperty(() => MensagemWhatsApp, value);
        }

        /// <summary>
        /// The callback passed to SetProperty runs only when the value actually changes. Setting
        /// the same value again therefore does not rebuild or clear the IP editor.
        /// </summary>
        public bool HabilitarServicoImpressaoMobile
        {
            get => GetProperty(() => HabilitarServicoImpressaoMobile);
            set => SetProperty(() => HabilitarServicoImpressaoMobile, value, AlterouHabilitarServicoImpressaoMobile);
        }
        /// <summary>
        /// Keeps IpServicoImpressaoMobile in step with the flag. Turning it off drops the IP
        /// editor, so AtualizarDto passes null to SetarImpressaoMobile. Turning it on builds a
        /// fresh editor.
        /// </summary>
        private void AlterouHabilitarServicoImpressaoMobile()
        {
            if (!HabilitarServicoImpressaoMobile)
            {
                IpServicoImpressaoMobile = null;
                return;
            }

           var impressaoMobile =ConfiguracaoClientDto.ImpressaoMobile??
                                ImpressaoMobile.Criar().ComIp(ConfiguracaoClientDto.ImpressaoRestaurante?.Ip);
           IpServicoImpressaoMobile = new IpServicoImpressaoMobileViewModel(impressaoMobile);
           // The new editor is projected right away, because its fields are only filled by
           // ProjectedAsViewModel.
           IpServicoImpressaoMobile.ProjectedAsViewModel();
        }

        public IpServicoImpressaoMobileViewModel IpServicoImpressaoMobile
        {
            get => GetProperty(() => IpServicoImpressaoMobile);
            set => SetProperty(() => IpServicoImpressaoMobile, value);
        }

        public BoleanoViewModel SerasaScore
        {
            get => GetProperty(() => SerasaScore);
            set => SetProperty(() => SerasaScore, value);
        }

        public BoleanoViewModel AnotacaoCompleta
        {
            get => GetProperty(() => AnotacaoCompleta);
            set => SetProperty(() => AnotacaoCompleta, value);
        }

        public ComboBoxViewModel TipoConsultaServicoCredito
        {
            get => GetProperty(() => TipoConsultaServicoCredito);
            set => SetProperty(() => TipoConsultaServicoCredito, value);
        }

        /// <summary>
        /// Built from the client WhatsApp configuration in the constructor. It stays null when the
        /// parameterless constructor is used, which is why it is called with ?. elsewhere.
        /// </summary>
        public WhatsAppViewModel WhatsApp { get; protected set; }

        public BoleanoViewModel EnviarInformacoesFinanceiras
        {
            get => GetProperty(() => EnviarInformacoesFinanceiras);
            set => SetProperty(() => EnviarInformacoesFinanceiras, value);
        }

        public InteiroSemTituloViewModel ConsiderarParcelasVencidasNosUltimosXDias
        {
            get => GetProperty(() => ConsiderarParcelasVencidasNosUltimosXDias);
            set => SetProperty(() => ConsiderarParcelasVencidasNosUltimosXDias, value);
        }

        public InteiroSemTituloViewModel ConsiderarParcelasQueVencemEmXDias
        {
            get => GetProperty(() => ConsiderarParcelasQueVencemEmXDias);
            set => SetProperty(() => ConsiderarParcelasQueVencemEmXDias, value);
        }

        public BoleanoViewModel EnviarInformacoesVacinacoesAnimais
        {
            get => GetProperty(() => EnviarInformacoesVacinacoesAnimais);
            set => SetProperty(() => EnviarInformacoesVacinacoesAnimais, value);
        }

        public InteiroSemTituloViewModel ConsiderarVacinacoesAgendadasENaoAplicadasEmXDias
        {
            get => GetProperty(() => ConsiderarVacinacoesAgendadasENaoAplicadasEmXDias);
            set => SetProperty(() => ConsiderarVacinacoesAgendadasENaoAplicadasEmXDias, value);
        }

        public BoleanoViewModel EnviarInformacoesConsultasAnimais
        {
            get => GetProperty(() => EnviarInformacoesConsultasAnimais);
            set => SetProperty(() => EnviarInformacoesConsultasAnimais, value);
        }

        public InteiroSemTituloViewModel ConsiderarConsultasAgendadasEmXDias
        {
            get => GetProperty(() => ConsiderarConsultasAgendadasEmXDias);
            set => SetProperty(() => ConsiderarConsultasAgendadasEmXDias, value);
        }

        /// <summary>
        /// Fixed at construction from diasValidadeCashback and never recalculated afterwards.
        /// </summary>
        public bool ValidadeCashbackAtiva { get; }

        public BoleanoViewModel EnviarInformacoesCashback
        {
            get => GetProperty(() => EnviarInformacoesCashback);
            set => SetProperty(() => EnviarInformacoesCashback, value);
        }

        public BoleanoViewModel AvisarCashbackCreditado
        {
            get => GetProperty(() => AvisarCashbackCreditado);
            set => SetProperty(() => AvisarCashbackCreditado, value);
        }

        public InteiroSemTituloViewModel AvisarCashbackAVencerEmXDias
        {
            get => GetProperty(() => AvisarCashbackAVencerEmXDias);
            set => SetProperty(() => AvisarCashbackAVencerEmXDias, value);
        }

        public InteiroSemTituloViewModel DiasSemMovimentoCashback
        {
            get => GetProperty(() => DiasSemMovimentoCashback);
            set => SetProperty(() => DiasSemMovimentoCashback, value);
        }

        public DecimalSemTituloViewModel ValorMinimoCashbackParaAviso
        {
            get => GetProperty(() => ValorMinimoCashbackParaAviso);
            set => SetProperty(() => ValorMinimoCashbackParaAviso, value);
        }

        /// <summary>
        /// Always holds seven entries, one per weekday in DiasSemana order, as built by
        /// ObterHorarioEnvioAutomaticoWhatsApp.
        /// </summary>
        public ObservableCollection<HorarioEnvioDiaViewModel> HorarioEnvioAutomaticoWhatsApp
        {
            get => GetProperty(() => HorarioEnvioAutomaticoWhatsApp);
            set => SetProperty(() => HorarioEnvioAutomaticoWhatsApp, value);
        }

        /// <summary>
        /// Loaded from the server, not from the Dto. Only the entries marked Alterado are written
        /// back, by GravarStatusDavOsAutomacoes during AtualizarDto.
        /// </summary>
        public ObservableCollection<StatusDavOsAutomacaoViewModel> StatusDavOsAutomacoes
        {
            get => GetProperty(() => StatusDavOsAutomacoes);
            set => SetProperty(() => StatusDavOsAutomacoes, value);
        }

        public SelecaoViewModel<MensagemWhatsappModeloDto> ModeloMensagemCashbackCreditado
        {
            get => GetProperty(() => ModeloMensagemCashbackCreditado);
            set => SetProperty(() => ModeloMensagemCashbackCreditado, value);
        }

        public SelecaoViewModel<MensagemWhatsappModeloDto> ModeloMensagemCashbackAVencer
        {
            get => GetProperty(() => ModeloMensagemCashbackAVencer);
            set => SetProperty(() => ModeloMensagemCashbackAVencer, value);
        }

        public SelecaoViewModel<MensagemWhatsappModeloDto> ModeloMensagemCashbackSaldoParado
        {
            get => GetProperty(() => ModeloMensagemCashbackSaldoParado);
            set => SetProperty(() => ModeloMensagemCashbackSaldoParado, value);
        }

        /// <summary>
        /// Replaces every field editor with a new one built from the current Dto. Calling it again
        /// discards unsaved edits, and it subscribes the combo box handler on the new instance.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            // Mobile printing starts enabled when either the restaurant or the mobile IP is
            // non-empty. Because the setter's callback runs only on a change, going from false to
            // true here also creates the IP editor. When both IPs are empty, the value stays false
            // and no editor is created.
            HabilitarServicoImpressaoMobile = !string.IsNullOrEmpty(ConfiguracaoClientDto.ImpressaoRestaurante?.Ip) ||
                                    !string.IsNullOrEmpty(ConfiguracaoClientDto.ImpressaoMobile?.Ip);

            UsuarioEmail = new TextoViewModel(Dto.UsuarioEmail);
            SenhaEmail = new SenhaViewModel(Dto.SenhaEmail);
            PortaEmail = new InteiroViewModel(Dto.PortaEmail);
            ServidorSmtp = new TextoViewModel(Dto.ServidorSmtp);
            UsaSsl = new BoleanoViewModel(Dto.UsaSsl);
            EnviarCopiaRemetente = new BoleanoViewModel(Dto.EnviarCopiaRemetente);
            EnviarEmailAutomaticamente = new BoleanoViewModel(Dto.EnviarEmailAutomaticamente);
            IgnorarCertificadoInvalido = new BoleanoViewModel(Dto.IgnorarCertificadoInvalido, "*Esta opção pode causar comportamentos inesperados. Sempre que possível, recomendamos corrigir o problema de certificado junto à provedora de e-mail, garantindo uma comunicação segura e confiável.");

            TipoAmbienteConsultaServicoCredito = new ComboBoxViewModel(Dto.TipoAmbienteConsultaServicoCredito);
            // The handler is attached to each newly created combo box, so a selection change shows
            // the service notice.
            TipoAmbienteConsultaServicoCredito.ComboBox.AlterouItemSelecionadoEvent += ComboBoxOnAlterouItemSelecionadoEvent;
            LoginConsultaServicoCredito = new TextoViewModel(Dto.LoginConsultaServicoCredito);
            SenhaConsultaServicoCredito = new SenhaViewModel(Dto.SenhaConsultaServicoCredito);
            IdentificadorClienteConsultaServicoCredito = new TextoViewModel(Dto.IdentificadorClienteConsultaServicoCredito);
            MensagemWhatsApp = new TextoObservacaoViewModel(Dto.MensagemWhatsApp,
                "Você pode personalizar a mensagem colocando palavras ou frases entre *asteriscos* para negrito ou entre _underline_ para itálico." +
                "\nTambém é possível copiar emojis do próprio WhatsApp e colá-los aqui." +
                "\n" +
                "\nLogo abaixo da mensagem definida serão adicionados os links para acesso aos arquivos compartilhados." +
                "\nPor exemplo:" +
                "\nNota Fiscal Eletrônica: https://www.zenrizo.com.br/" +
                "\nBoleto: https://www.zenrizo.com.br/" +
                "\n" +
                "\nTambém será adicionado um lembrete de que os arquivos ficarão disponíveis por 7 dias (Desconsiderar caso utilize o WD Connect).", 100);

            SerasaScore = new BoleanoViewModel(Dto.SerasaScore, "* Cobrança excedente por esse agregado na consulta");
            AnotacaoCompleta = new BoleanoViewModel(Dto.AnotacaoCompleta, "* Cobrança excedente por esse agregado na consulta");
            TipoConsultaServicoCredito = new ComboBoxViewModel(Dto.TipoConsultaServicoCredito);
            // The WhatsApp sub-view model is projected here rather than in the constructor, so its
            // fields exist only after this call.
            WhatsApp?.ProjectedAsViewModel();

            EnviarInformacoesFinanceiras = new BoleanoViewModel(Dto.EnviarInformacoesFinanceiras, "A rotina é automatizada e enviará somente uma mensagem desse tipo por dia." +
                                                                                                  "\nÉ imprescindível o uso do WD Connect no servidor, devidamente conectado ao WhatsApp." +
                                                                                                  "\nSó terá efeito a partir da próxima inicialização do Servidor.");

            // Bounds 1 and 90 are passed for overdue instalments, and 1 and 10 for instalments
            // coming due.
            ConsiderarParcelasVencidasNosUltimosXDias = new InteiroSemTituloViewModel(Dto.ConsiderarParcelasVencidasNosUltimosXDias, 1, 90);
            ConsiderarParcelasQueVencemEmXDias = new InteiroSemTituloViewModel(Dto.ConsiderarParcelasQueVencemEmXDias, 1, 10);

            EnviarInformacoesVacinacoesAnimais = new BoleanoViewModel(Dto.EnviarInformacoesVacinacoesAnimais,
                "A rotina é automatizada e enviará somente uma mensagem desse tipo por dia." +
                "\nÉ imprescindível o uso do WD Connect no servidor, devidamente conectado ao WhatsApp." +
                "\nSó terá efeito a partir da próxima inicialização do Servidor.");

            ConsiderarVacinacoesAgendadasENaoAplicadasEmXDias = new InteiroSemTituloViewModel(Dto.ConsiderarVacinacoesAgendadasENaoAplicadasEmXDias, 1, 30);

            EnviarInformacoesConsultasAnimais = new BoleanoViewModel(Dto.EnviarInformacoesConsultasAnimais,
                "A rotina é automatizada e enviará somente uma mensagem desse tipo por dia." +
                "\nÉ imprescindível o uso do WD Connect no servidor, devidamente conectado ao WhatsApp." +
                "\nSó terá efeito a partir da próxima inicialização do Servidor.");

            ConsiderarConsultasAgendadasEmXDias = new InteiroSemTituloViewModel(Dto.ConsiderarConsultasAgendadasEmXDias, 1, 30);

            EnviarInformacoesCashback = new BoleanoViewModel(Dto.EnviarInformacoesCashback,
                "A rotina é automatizada e enviará somente uma mensagem desse tipo por dia." +
                "\nÉ imprescindível o uso do WD Connect no servidor, devidamente conectado ao WhatsApp." +
                "\nO saldo de cashback é único por pessoa, então em multiempresa as mensagens saem apenas pela primeira empresa com o recurso ligado.");

            AvisarCashbackCreditado = new BoleanoViewModel(Dto.AvisarCashbackCreditado,
                "Enviado logo após a venda que gerou o crédito, informando o valor ganho e o saldo total.");

            // Unlike the other day counters, these two accept 0 as their lower bound, with 180 and
            // 365 as upper bounds.
            AvisarCashbackAVencerEmXDias = new InteiroSemTituloViewModel(Dto.AvisarCashbackAVencerEmXDias, 0, 180);
            DiasSemMovimentoCashback = new InteiroSemTituloViewModel(Dto.DiasSemMovimentoCashback, 0, 365);

            ValorMinimoCashbackParaAviso = new DecimalSemTituloViewModel(Dto.ValorMinimoCashbackParaAviso, 0M, 9999M);

            // Each template picker is given the name of the list view from which a
            // MensagemWhatsappModeloDto is chosen.
            ModeloMensagemCashbackCreditado = new SelecaoViewModel<MensagemWhatsappModeloDto>(Dto.ModeloMensagemCashbackCreditado, "MensagemWhatsappModeloListaView");
            ModeloMensagemCashbackAVencer = new SelecaoViewModel<MensagemWhatsappModeloDto>(Dto.ModeloMensagemCashbackAVencer, "MensagemWhatsappModeloListaView");
            ModeloMensagemCashbackSaldoParado = new SelecaoViewModel<MensagemWhatsappModeloDto>(Dto.ModeloMensagemCashbackSaldoParado, "MensagemWhatsappModeloListaView");

            // The iterator is materialized once here, so each weekday's editor is created and
            // projected exactly once.
            HorarioEnvioAutomaticoWhatsApp = new ObservableCollection<HorarioEnvioDiaViewModel>(ObterHorarioEnvioAutomaticoWhatsApp());
            StatusDavOsAutomacoes = new ObservableCollection<StatusDavOsAutomacaoViewModel>(ObterStatusDavOsAutomacoes());
        }

        /// <summary>
        /// Fixes the weekday order, starting on Sunday, for both the editor list and the saved
        /// list, whatever order the stored entries had.
        /// </summary>
        private static readonly DayOfWeek[] DiasSemana = new[]
        {
            DayOfWeek.Sunday,
            DayOfWeek.Monday,
            DayOfWeek.Tuesday,
            DayOfWeek.Wednesday,
            DayOfWeek.Thursday,
            DayOfWeek.Friday,
            DayOfWeek.Saturday
        };

        /// <summary>
        /// Yields one projected editor for each of the seven weekdays. A missing day is filled with
        /// a new enabled entry, so a null schedule or null Dias gives seven enabled defaults. If a
        /// day is stored twice, only the first match is used.
        /// </summary>
        private IEnumerable<HorarioEnvioDiaViewModel> ObterHorarioEnvioAutomaticoWhatsApp()
        {
            // Both null schedule and null Dias collapse to an empty list, so the lookup below
            // never has to handle null.
            var configurados = Dto.HorarioEnvioAutomaticoWhatsApp?.Dias?.ToListEmptyWhenNull() ?? new List<HorarioEnvioDiaDto>();
            foreach (var dia in DiasSemana)
            {
                var registro = configurados.FirstOrDefault(x => x.DiaSemana == dia);
                if (registro == null)
                {
                    registro = new HorarioEnvioDiaDto { DiaSemana = dia, Habilitado = true };
                }

                var horarioEnvioDia = new HorarioEnvioDiaViewModel(registro);
                horarioEnvioDia.ProjectedAsViewModel();
                yield return horarioEnvioDia;
            }
        }

        /// <summary>
        /// Makes a synchronous service call, then orders the statuses by Codigo and wraps each one.
        /// Any exception yields an empty list, so the screen still opens, but there are then no
        /// automations to edit or save.
        /// </summary>
        private static IEnumerable<StatusDavOsAutomacaoViewModel> ObterStatusDavOsAutomacoes()
        {
            try
            {
                return DadosSistema.GetService()
                    .Canal<MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IStatusDavOsCadastroModuleService, IEnumerable<StatusDavOsCadastroDto>>(service => service.Obter())
                    .ToListEmptyWhenNull()
                    .OrderBy(x => x.Codigo)
                    .Select(x => new StatusDavOsAutomacaoViewModel(x))
                    .ToList();
            }
            catch (Exception)
            {
                return new List<StatusDavOsAutomacaoViewModel>();
            }
        }

        /// <summary>
        /// Sends only the statuses marked Alterado, one at a time. Each call is blocked on with
        /// Wait, so a server error surfaces as an AggregateException and stops the remaining
        /// updates. The ToList copy makes the loop independent of later changes to the collection.
        /// </summary>
        private void GravarStatusDavOsAutomacoes()
        {
            foreach (var registro in StatusDavOsAutomacoes.ToListEmptyWhenNull().Where(x => x.Alterado).ToList())
            {
                var statusDto = registro.RetornarDtoAtualizado();
                DadosSistema.GetService()
                    .Canal<MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IStatusDavOsCadastroModuleService, Task<StatusDavOsCadastroDto>>(service => service.AtualizarAutomacaoWhatsAppAsync(statusDto))
                    .Wait();
            }
        }

        /// <summary>
        /// Only Codigo 1 shows the informational dialog about contracting the credit lookup
        /// service. Any other selection does nothing.
        /// </summary>
        private void ComboBoxOnAlterouItemSelecionadoEvent(object sender, MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto codigoDescricaoDto)
        {
            if (codigoDescricaoDto.Codigo.Equals(1))
            {
                DialogoFactory.MostrarDialogoConfirma("O serviço de consulta de crédito deve ser contratado junto a Connect SA - Distribuidor Autorizado Serasa Experian. " +
                                                      $"{Environment.NewLine}Acesse https://www.connectsa.com.br/");
            }
        }

        /// <summary>
        /// Only works on a ConfiguracaoDto. A null dto, or a dto of another type, is left
        /// untouched. It copies each editor value into Auxiliar, lets WhatsApp write its own part,
        /// rebuilds the weekly schedule and saves changed status automations before the base update
        /// runs.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoTratada = dto as ConfiguracaoDto;
            if (dtoTratada.IsNull())
            {
                return;
            }

            // IpServicoImpressaoMobile is null when mobile printing is disabled, so null is passed
            // on in that case.
            dtoTratada.ConfiguracaoClient.SetarImpressaoMobile(IpServicoImpressaoMobile?.RetornarImpressaoRestaurante());
            dtoTratada.Auxiliar.UsuarioEmail = UsuarioEmail.Dto;
            dtoTratada.Auxiliar.SenhaEmail = SenhaEmail.Dto;
            dtoTratada.Auxiliar.PortaEmail = PortaEmail.Dto;
            dtoTratada.Auxiliar.ServidorSmtp = ServidorSmtp.Dto;
            dtoTratada.Auxiliar.UsaSsl = UsaSsl.Dto;
            dtoTratada.Auxiliar.EnviarCopiaRemetente = EnviarCopiaRemetente.Dto;
            dtoTratada.Auxiliar.EnviarEmailAutomaticamente = EnviarEmailAutomaticamente.Dto;
            dtoTratada.Auxiliar.IgnorarCertificadoInvalido = IgnorarCertificadoInvalido.Dto;
            dtoTratada.Auxiliar.TipoAmbienteConsultaServicoCredito = TipoAmbienteConsultaServicoCredito.Dto;
            dtoTratada.Auxiliar.LoginConsultaServicoCredito = LoginConsultaServicoCredito.Dto;
            dtoTratada.Auxiliar.SenhaConsultaServicoCredito = SenhaConsultaServicoCredito.Dto;
            dtoTratada.Auxiliar.IdentificadorClienteConsultaServicoCredito = IdentificadorClienteConsultaServicoCredito.Dto;
            dtoTratada.Auxiliar.MensagemWhatsApp = MensagemWhatsApp.Dto;
            dtoTratada.Auxiliar.SerasaScore = SerasaScore.Dto;
            dtoTratada.Auxiliar.AnotacaoCompleta = AnotacaoCompleta.Dto;
            dtoTratada.Auxiliar.TipoConsultaServicoCredito = TipoConsultaServicoCredito.Dto;

            // The WhatsApp sub-view model writes its own fields into the same dto. It is skipped
            // when WhatsApp was never created.
            WhatsApp?.AtualizarDto(ref dtoTratada);
            dtoTratada.Auxiliar.EnviarInformacoesFinanceiras = EnviarInformacoesFinanceiras.Dto;

            dtoTratada.Auxiliar.ConsiderarParcelasVencidasNosUltimosXDias = ConsiderarParcelasVencidasNosUltimosXDias.Dto;
            dtoTratada.Auxiliar.ConsiderarParcelasQueVencemEmXDias = ConsiderarParcelasQueVencemEmXDias.Dto;

            dtoTratada.Auxiliar.EnviarInformacoesVacinacoesAnimais = EnviarInformacoesVacinacoesAnimais.Dto;
            dtoTratada.Auxiliar.ConsiderarVacinacoesAgendadasENaoAplicadasEmXDias = ConsiderarVacinacoesAgendadasENaoAplicadasEmXDias.Dto;

            dtoTratada.Auxiliar.EnviarInformacoesConsultasAnimais = EnviarInformacoesConsultasAnimais.Dto;
            dtoTratada.Auxiliar.ConsiderarConsultasAgendadasEmXDias = ConsiderarConsultasAgendadasEmXDias.Dto;

            dtoTratada.Auxiliar.EnviarInformacoesCashback = EnviarInformacoesCashback.Dto;
            dtoTratada.Auxiliar.AvisarCashbackCreditado = AvisarCashbackCreditado.Dto;
            dtoTratada.Auxiliar.AvisarCashbackAVencerEmXDias = AvisarCashbackAVencerEmXDias.Dto;
            dtoTratada.Auxiliar.DiasSemMovimentoCashback = DiasSemMovimentoCashback.Dto;
            dtoTratada.Auxiliar.ValorMinimoCashbackParaAviso = ValorMinimoCashbackParaAviso.Dto;
            dtoTratada.Auxiliar.ModeloMensagemCashbackCreditado = ModeloMensagemCashbackCreditado.Dto;
            dtoTratada.Auxiliar.ModeloMensagemCashbackAVencer = ModeloMensagemCashbackAVencer.Dto;
            dtoTratada.Auxiliar.ModeloMensagemCashbackSaldoParado = ModeloMensagemCashbackSaldoParado.Dto;

            // The schedule is replaced with a new DTO, in Sunday-first order, taken from the seven
            // editors rather than from the original list.
            dtoTratada.Auxiliar.HorarioEnvioAutomaticoWhatsApp = new HorarioEnvioAutomaticoWhatsAppDto
            {
                Dias = HorarioEnvioAutomaticoWhatsApp.ToListEmptyWhenNull().Select(x => x.ObterDto()).ToListEmptyWhenNull()
            };
            // Server calls happen here, during the dto update. If one fails, the exception
            // propagates and base.AtualizarDto is not reached.
            GravarStatusDavOsAutomacoes();

            base.AtualizarDto(ref dtoTratada);
        }

        /// <summary>
        /// No validation is done at this level, so this view model never blocks a save.
        /// </summary>
        public override bool Valido => true;
        public ICommand TestarEnvioEmailCommand { get; set; }
        public ICommand TestarEnvioMensagemWhatsAppCommand { get; set; }

        /// <summary>
        /// The commands are dropped before base disposal, so they cannot be run after disposal
        /// through this view model.
        /// </summary>
        public override void Dispose()
        {
            TestarEnvioEmailCommand = null;
            TestarEnvioMensagemWhatsAppCommand = null;
            base.Dispose();
        }
    }
}
