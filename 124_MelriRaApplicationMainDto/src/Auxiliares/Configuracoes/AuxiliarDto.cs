/*
 * Groups the settings for email sending, a credit consultation service, WhatsApp messages and
 * automatic notices about finances, animal vaccinations, consultations and cashback into one data
 * transfer object. Each property is a typed wrapper (text, password, integer, boolean, decimal,
 * combo box, selection or schedule) and starts as the matching Null variant, so a newly built
 * instance holds no null references until a caller assigns one. The class has no logic or shared
 * state, and callers only get and set its properties.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    public class AuxiliarDto
    {
        /// <summary>
        /// The email user, password, port, server and SSL fields form the mail-sending settings;
        /// the password is held in a SenhaDto rather than a TextoDto.
        /// </summary>
        public virtual TextoDto UsuarioEmail { get; set; } = new TextoDtoNull();
        public virtual SenhaDto SenhaEmail { get; set; } = new SenhaDtoNull();
        public virtual InteiroDto PortaEmail { get; set; } = new InteiroDtoNull();
        public virtual TextoDto ServidorSmtp { get; set; } = new TextoDtoNull();
        public virtual BoleanoDto UsaSsl { get; set; } = new BoleanoDtoNull();
        public virtual BoleanoDto EnviarCopiaRemetente { get; set; } = new BoleanoDtoNull();
        public virtual BoleanoDto EnviarEmailAutomaticamente { get; set; } = new BoleanoDtoNull();
        public virtual BoleanoDto IgnorarCertificadoInvalido { get; set; } = new BoleanoDtoNull();
        /// <summary>
        /// Unlike its neighbours this property is not virtual, so a derived class cannot override
        /// it.
        /// </summary>
        public ComboBoxDto TipoAmbienteConsultaServicoCredito { get; set; } = new ComboBoxDtoNull();
        public virtual TextoDto LoginConsultaServicoCredito { get; set; } = new TextoDtoNull();
        public virtual SenhaDto SenhaConsultaServicoCredito { get; set; } = new SenhaDtoNull();
        public virtual TextoDto IdentificadorClienteConsultaServicoCredito { get; set; } = new TextoDtoNull();
        public virtual TextoDto MensagemWhatsApp { get; set; } = new TextoDtoNull();
        public virtual BoleanoDto SerasaScore { get; set; } = new BoleanoDtoNull();
        public virtual BoleanoDto AnotacaoCompleta { get; set; } = new BoleanoDtoNull();
        public virtual ComboBoxDto TipoConsultaServicoCredito { get; set; } = new ComboBoxDtoNull();
        /// <summary>
        /// Each Enviar switch below is followed by the integer fields tied to it by name; these are
        /// plain integers and no range is enforced here.
        /// </summary>
        public virtual BoleanoDto EnviarInformacoesFinanceiras { get; set; } = new BoleanoDtoNull();
        public virtual InteiroDto ConsiderarParcelasVencidasNosUltimosXDias { get; set; } = new InteiroDtoNull();
        public virtual InteiroDto ConsiderarParcelasQueVencemEmXDias { get; set; } = new InteiroDtoNull();
        public virtual BoleanoDto EnviarInformacoesVacinacoesAnimais { get; set; } = new BoleanoDtoNull();
        public virtual InteiroDto ConsiderarVacinacoesAgendadasENaoAplicadasEmXDias { get; set; } = new InteiroDtoNull();
        public virtual BoleanoDto EnviarInformacoesConsultasAnimais { get; set; } = new BoleanoDtoNull();
        public virtual InteiroDto ConsiderarConsultasAgendadasEmXDias { get; set; } = new InteiroDtoNull();

        public virtual BoleanoDto EnviarInformacoesCashback { get; set; } = new BoleanoDtoNull();
        public virtual BoleanoDto AvisarCashbackCreditado { get; set; } = new BoleanoDtoNull();
        public virtual InteiroDto AvisarCashbackAVencerEmXDias { get; set; } = new InteiroDtoNull();
        public virtual InteiroDto DiasSemMovimentoCashback { get; set; } = new InteiroDtoNull();
        /// <summary>
        /// Held as a DecimalDto, so this minimum can carry fractional amounts, unlike the integer
        /// counts around it.
        /// </summary>
        public virtual DecimalDto ValorMinimoCashbackParaAviso { get; set; } = new DecimalDtoNull();
        /// <summary>
        /// The three cashback message templates use SelecaoDto rather than free text in a TextoDto
        /// as MensagemWhatsApp does.
        /// </summary>
        public virtual SelecaoDto ModeloMensagemCashbackCreditado { get; set; } = new SelecaoDtoNull();
        public virtual SelecaoDto ModeloMensagemCashbackAVencer { get; set; } = new SelecaoDtoNull();
        public virtual SelecaoDto ModeloMensagemCashbackSaldoParado { get; set; } = new SelecaoDtoNull();
        public virtual HorarioEnvioAutomaticoWhatsAppDto HorarioEnvioAutomaticoWhatsApp { get; set; } = new HorarioEnvioAutomaticoWhatsAppDtoNull();
    }
}
