/*
 * Collects e-mail settings through chained Setar and Adicionar calls; each stores a value and
 * returns the same factory, and Criar hands them all to a new EnvioEmailService. No value is
 * checked here, so missing or blank settings are rejected only when Criar runs the service
 * constructor. Addresses become MailAddress objects as they are set, so a malformed address fails
 * at the setter instead.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail;
using System.Collections.Generic;
using System.Net.Mail;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.Service.EnvioEmail
{
    public class EnvioEmailServiceFactory : IEnvioEmailServiceFactory
    {
        private string _servidorSmtp;
        private int _porta;
        private string _senha;
        private bool _usaSsl;
        private MailAddress _emailRemetente;
        private MailAddress _emailCopiaOculta;
        private string _assunto;
        private string _mensagem;
        /// <summary>
        /// Created once in the constructor and passed as the same list to every service that Criar
        /// builds.
        /// </summary>
        private readonly IList<Attachment> _anexos;
        /// <summary>
        /// Stays null until a recipient method runs; if none runs, Criar passes null for the
        /// service to check.
        /// </summary>
        private IList<MailAddress> _destinatarios;
        private MailAddress _emailRemetenteParaResposta;

        public EnvioEmailServiceFactory()
        {
            _anexos = new List<Attachment>();
        }

        /// <summary>
        /// Returns null when the e-mail text is blank. A display name is attached only when it is
        /// also non-blank, after passing through RemoverAcentos and RemoveDiacritics.
        /// </summary>
        private MailAddress CriarMailAddress(string email, string nome = null)
        {
            MailAddress emailAdress = null;

            if (!string.IsNullOrWhiteSpace(email) && !string.IsNullOrWhiteSpace(nome))
                emailAdress = new MailAddress(email, nome.RemoverAcentos().RemoveDiacritics());
            else if (!string.IsNullOrWhiteSpace(email))
                emailAdress = new MailAddress(email);

            return emailAdress;
        }

        public EnvioEmailServiceFactory SetarServidorSmtp(string servidorSmtp)
        {
            _servidorSmtp = servidorSmtp;
            return this;
        }

        public EnvioEmailServiceFactory SetarPorta(int porta)
        {
            _porta = porta;
            return this;
        }

        public EnvioEmailServiceFactory SetarSenha(string senha)
        {
            _senha = senha;
            return this;
        }

        public EnvioEmailServiceFactory SetarUsaSsl(bool usaSsl)
        {
            _usaSsl = usaSsl;
            return this;
        }

        public EnvioEmailServiceFactory SetarEmailRemetente(string email, string nome = null)
        {
            _emailRemetente = CriarMailAddress(email, nome);
            return this;
        }

        public EnvioEmailServiceFactory SetarEmailRemetenteParaResposta(string emailRemetenteParaResposta, string nome = null)
        {
            _emailRemetenteParaResposta = CriarMailAddress(emailRemetenteParaResposta, nome);
            return this;
        }

        public EnvioEmailServiceFactory AdicionarDestinatario(string emailDestinatario, string nomeDestinatario)
        {
            if (_destinatarios.IsNull())
                _destinatarios = new List<MailAddress>();

            var mail = CriarMailAddress(emailDestinatario, nomeDestinatario);
            if (!mail.IsNull())
                _destinatarios.Add(mail);

            return this;
        }

        public EnvioEmailServiceFactory AdicionarDestinatarios(string emailsDestinatario, string nomeDestinatario = "")
        {
            if (_destinatarios.IsNull())
                _destinatarios = new List<MailAddress>();

            foreach (var @email in emailsDestinatario.Split(';'))
            {
                var mail = CriarMailAddress(email, nomeDestinatario);
                if (!mail.IsNull())
                    _destinatarios.Add(mail);
            }

            return this;
        }

        public EnvioEmailServiceFactory SetarEmailCopiaOculta(string email, string nome = null)
        {
            _emailCopiaOculta = CriarMailAddress(email, nome);
            return this;
        }

        public EnvioEmailServiceFactory SetarAssunto(string assunto)
        {
            // The subject also goes through RemoverAcentos, unlike the message body.
            _assunto = assunto.RemoverAcentos();
            return this;
        }

        public EnvioEmailServiceFactory SetarMensagem(string mensagem)
        {
            _mensagem = mensagem;
            return this;
        }

        public EnvioEmailServiceFactory LimparMensagem()
        {
            // An empty message fails the service's length check, so SetarMensagem must run again
            // before Criar.
            _mensagem = string.Empty;
            return this;
        }

        public EnvioEmailServiceFactory AdicionarAnexo(string caminhoAnexo, string nomeAnexo = null)
        {
            // A blank path is ignored silently, and a non-blank name replaces the attachment name
            // taken from the file.
            if (string.IsNullOrWhiteSpace(caminhoAnexo))
                return this;

            var anexo = new Attachment(caminhoAnexo);
            if (!string.IsNullOrWhiteSpace(nomeAnexo))
                anexo.Name = nomeAnexo;

            _anexos.Add(anexo);
            return this;
        }

        public IEnvioEmailService Criar()
        {
            // Each call builds a new service from the current state, so the factory can be reused
            // after some values are changed.
            return new EnvioEmailService(_servidorSmtp, _porta, _senha, _usaSsl, _emailRemetente, _destinatarios, _assunto, _mensagem, _emailCopiaOculta, _anexos, _emailRemetenteParaResposta);
        }
    }
}
