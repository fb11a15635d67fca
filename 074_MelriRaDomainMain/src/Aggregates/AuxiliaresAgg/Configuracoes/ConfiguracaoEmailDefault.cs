/*
 * Adds no model of its own: the full constructor passes all eight settings straight to
 * ConfiguracaoEmail along with a null EmailModelo.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.EmailsModelo;

    public class ConfiguracaoEmailDefault : ConfiguracaoEmail
    {
        /// <summary>
        /// Casting null to EmailModelo makes overload resolution bind it to the base constructor
        /// parameter of that type.
        /// </summary>
        public ConfiguracaoEmailDefault(
               string usuarioEmail
             , string senhaEmail
             , int portaEmail
             , string servidorSmtp
             , bool usaSsl
             , bool enviarCopiaRemetente
             , bool enviarEmailAutomaticamente
             , bool ignorarCertificadoInvalido) : base(usuarioEmail, senhaEmail, portaEmail, servidorSmtp, usaSsl, enviarCopiaRemetente, enviarEmailAutomaticamente, ignorarCertificadoInvalido, (EmailModelo)null) { }

        public ConfiguracaoEmailDefault() { }
    }
}
