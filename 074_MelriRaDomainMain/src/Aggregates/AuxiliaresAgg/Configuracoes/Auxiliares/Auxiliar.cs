/*
 * Groups many typed setting objects under one configuration group, deriving from
 * GrupoConfiguracao. It covers e-mail sending, the credit-query service, message text, notices for
 * instalments, vaccinations, consultations and cashback, and an automatic-send time. Each setting
 * is a property of its own type rather than a raw value, and every property is virtual. The
 * constructor runs the GrupoConfiguracao constructor first and then hands the new instance to
 * SetAuxiliar.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Auxiliares
{
    public partial class Auxiliar : GrupoConfiguracao
    {
        /// <summary>
        /// From here through IgnorarCertificadoInvalido the setters are protected, so only this
        /// class, its other partial parts or a subclass can replace these e-mail settings; other
        /// code can only read them.
        /// </summary>
        public virtual UsuarioEmail UsuarioEmail
        {
            get;
            protected set;
        }

        public virtual SenhaEmail SenhaEmail
        {
            get;
            protected set;
        }

        public virtual PortaEmail PortaEmail
        {
            get;
            protected set;
        }

        public virtual ServidorSmtp ServidorSmtp
        {
            get;
            protected set;
        }

        public virtual UsaSsl UsaSsl
        {
            get;
            protected set;
        }

        public virtual EnviarCopiaRemetente EnviarCopiaRemetente
        {
            get;
            protected set;
        }

        public virtual EnviarEmailAutomaticamente EnviarEmailAutomaticamente
        {
            get;
            protected set;
        }

        public virtual IgnorarCertificadoInvalido IgnorarCertificadoInvalido
        {
            get;
            protected set;
        }

        /// <summary>
        /// Unlike the settings around it, this one has a public setter, so any caller can replace
        /// the environment setting directly.
        /// </summary>
        public virtual TipoAmbienteConsultaServicoCredito TipoAmbienteConsultaServicoCredito
        {
            get;
            set;
        }

        /// <summary>
        /// The login, password and client identifier for the credit-query service have protected
        /// setters, like the e-mail credentials above.
        /// </summary>
        public virtual LoginConsultaServicoCredito LoginConsultaServicoCredito
        {
            get;
            protected set;
        }

        public virtual SenhaConsultaServicoCredito SenhaConsultaServicoCredito
        {
            get;
            protected set;
        }

        public virtual IdentificadorClienteConsultaServicoCredito IdentificadorClienteConsultaServicoCredito
        {
            get;
            protected set;
        }

        /// <summary>
        /// MensagemWhatsApp, SerasaScore and AnotacaoCompleta are the last settings with protected
        /// setters.
        /// </summary>
        public virtual MensagemWhatsApp MensagemWhatsApp
        {
            get;
            protected set;
        }

        public virtual SerasaScore SerasaScore
        {
            get;
            protected set;
        }

        public virtual AnotacaoCompleta AnotacaoCompleta
        {
            get;
            protected set;
        }

        /// <summary>
        /// From here to the end every property has a public setter, so code outside the class can
        /// assign these settings directly.
        /// </summary>
        public virtual TipoConsultaServicoCredito TipoConsultaServicoCredito
        {
            get;
            set;
        }

        public virtual EnviarInformacoesFinanceiras EnviarInformacoesFinanceiras
        {
            get;
            set;
        }

        /// <summary>
        /// ConsiderarParcelasVencidasNosUltimosXDias and ConsiderarParcelasQueVencemEmXDias are
        /// separate settings, so the windows before and after a due date can differ.
        /// </summary>
        public virtual ConsiderarParcelasVencidasNosUltimosXDias ConsiderarParcelasVencidasNosUltimosXDias
        {
            get;
            set;
        }

        public virtual ConsiderarParcelasQueVencemEmXDias ConsiderarParcelasQueVencemEmXDias
        {
            get;
            set;
        }

        public virtual EnviarInformacoesVacinacoesAnimais EnviarInformacoesVacinacoesAnimais
        {
            get;
            set;
        }

        public virtual ConsiderarVacinacoesAgendadasENaoAplicadasEmXDias ConsiderarVacinacoesAgendadasENaoAplicadasEmXDias
        {
            get;
            set;
        }

        public virtual EnviarInformacoesConsultasAnimais EnviarInformacoesConsultasAnimais
        {
            get;
            set;
        }

        public virtual ConsiderarConsultasAgendadasEmXDias ConsiderarConsultasAgendadasEmXDias
        {
            get;
            set;
        }

        /// <summary>
        /// The cashback settings pair each notice with its own message template, so the credited,
        /// about-to-expire and idle-balance notices can be worded independently.
        /// </summary>
        public virtual EnviarInformacoesCashback EnviarInformacoesCashback
        {
            get;
            set;
        }

        public virtual AvisarCashbackCreditado AvisarCashbackCreditado
        {
            get;
            set;
        }

        public virtual AvisarCashbackAVencerEmXDias AvisarCashbackAVencerEmXDias
        {
            get;
            set;
        }

        public virtual DiasSemMovimentoCashback DiasSemMovimentoCashback
        {
            get;
            set;
        }

        public virtual ValorMinimoCashbackParaAviso ValorMinimoCashbackParaAviso
        {
            get;
            set;
        }

        public virtual ModeloMensagemCashbackCreditado ModeloMensagemCashbackCreditado
        {
            get;
            set;
        }

        public virtual ModeloMensagemCashbackAVencer ModeloMensagemCashbackAVencer
        {
            get;
            set;
        }

        public virtual ModeloMensagemCashbackSaldoParado ModeloMensagemCashbackSaldoParado
        {
            get;
            set;
        }

        public virtual HorarioEnvioAutomaticoWhatsApp HorarioEnvioAutomaticoWhatsApp
        {
            get;
            set;
        }

        /// <summary>
        /// SetAuxiliar(this) runs only after the base constructor has finished. No property is
        /// assigned here, so each setting keeps its default until it is set elsewhere.
        /// </summary>
        public Auxiliar() : base()
        {
            SetAuxiliar(this);
        }
    }
}
