/*
 * Holds SMTP mail settings: user, password, port, server host, whether SSL is used and whether a
 * copy goes to the sender. Each value has its own setter, which stores the argument as given
 * without checks, so a port of 0 or a null host stays until replaced.
 */
namespace TalriBex.Framework.Models.Configuracoes.Objects
{
    public class Auxiliar
    {
        public void SetarUsuarioEmail(string usuarioEmail)
        {
            UsuarioEmail = usuarioEmail;
        }

        public void SetarSenhaEmail(string senhaEmail)
        {
            SenhaEmail = senhaEmail;
        }

        public void SetarPortaEmail(int portaEmail)
        {
            PortaEmail = portaEmail;
        }

        public void SetarServidorSmtp(string servidorSmtp)
        {
            ServidorSmtp = servidorSmtp;
        }

        public void SetarUsaSsl(bool usaSsl)
        {
            UsaSsl = usaSsl;
        }

        public void SetarEnviaCopiaRemetente(bool enviarCopiaRemetente)
        {
            EnviarCopiaRemetente = enviarCopiaRemetente;
        }

        public string UsuarioEmail { get; private set; }
        public string SenhaEmail { get; private set; }
        public int PortaEmail { get; private set; }
        public string ServidorSmtp { get; private set; }
        public bool UsaSsl { get; private set; }
        public bool EnviarCopiaRemetente { get; private set; }
    }
}
