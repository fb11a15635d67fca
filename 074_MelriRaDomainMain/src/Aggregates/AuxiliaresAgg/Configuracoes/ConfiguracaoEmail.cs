/*
 * Holds SMTP account settings, sending flags and a message template for outgoing mail. The full
 * constructor sets all of them at once. The parameterless one leaves the strings and the template
 * null and the port zero. Setters are protected, so only this class and derived classes can change
 * values afterwards.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.EmailsModelo;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public class ConfiguracaoEmail
    {
        /// <summary>
        /// Readonly, so only the full constructor can assign it; instances built through the
        /// parameterless constructor get null from ObterEmailModelo.
        /// </summary>
        private readonly EmailModelo _emailModelo;

        public ConfiguracaoEmail(string usuarioEmail, string senhaEmail, int portaEmail, string servidorSmtp, bool usaSsl, bool enviarCopiaRemetente, bool enviarEmailAutomaticamente, bool ignorarCertificadoInvalido, EmailModelo emailModelo)
        {
            UsuarioEmail = usuarioEmail;
            SenhaEmail = senhaEmail;
            PortaEmail = portaEmail;
            ServidorSmtp = servidorSmtp;
            UsaSsl = usaSsl;
            EnviarCopiaRemetente = enviarCopiaRemetente;
            EnviarEmailAutomaticamente = enviarEmailAutomaticamente;
            IgnorarCertificadoInvalido = ignorarCertificadoInvalido;
            _emailModelo = emailModelo;
        }

        public virtual string UsuarioEmail { get; protected set; }
        public virtual string SenhaEmail { get; protected set; }
        public virtual int PortaEmail { get; protected set; }
        public virtual string ServidorSmtp { get; protected set; }
        public virtual bool UsaSsl { get; protected set; }
        public virtual bool EnviarCopiaRemetente { get; protected set; }
        public virtual bool EnviarEmailAutomaticamente { get; protected set; }
        public virtual bool IgnorarCertificadoInvalido { get; protected set; }

        /// <summary>
        /// Checks only the server name: a blank or whitespace server gives false whatever the port,
        /// user or password hold.
        /// </summary>
        public virtual bool Valido { get => !string.IsNullOrWhiteSpace(ServidorSmtp); }

        public virtual EmailModelo ObterEmailModelo() { return _emailModelo; }

        public ConfiguracaoEmail() { }
    }
}
