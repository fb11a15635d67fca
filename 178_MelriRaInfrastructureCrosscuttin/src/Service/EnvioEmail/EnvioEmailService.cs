/*
 * Checks the mail settings, then builds one HTML e-mail and its SMTP client in the constructor;
 * Enviar sends that message. The message and client live together for the object's lifetime. The
 * read-only properties report straight from them rather than from separate fields, and Dispose
 * releases both. EnvioEmailServiceFactory builds instances from the values it has gathered.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Resources;
using MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Threading.Tasks;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.Service.EnvioEmail
{
    public class EnvioEmailService : IEnvioEmailService, IDisposable
    {
        private readonly MailMessage _mail;
        private readonly SmtpClient _smtpCliente;

        /// <summary>
        /// Each AssertionConcern call gets the message to report for its field. The sender is
        /// required, the recipient list must not be empty, and the subject and message need at
        /// least one character.
        /// </summary>
        public EnvioEmailService(string servidorSmtp, int porta, string senha, bool usaSsl, MailAddress remetente, IEnumerable<MailAddress> destinatarios, string assunto, string mensagem, MailAddress copiaOculta, IEnumerable<Attachment> anexos, MailAddress emailRemetenteParaResposta)
        {
            AssertionConcern.AssertArgumentLength(servidorSmtp, 1, int.MaxValue, "Verifique as configurações de e-mail: Servidor SMTP");
            AssertionConcern.AssertArgumentRange(porta, 1, int.MaxValue, "Verifique as configurações de e-mail: Porta");
            AssertionConcern.AssertArgumentLength(senha, 1, int.MaxValue, "Verifique as configurações de e-mail: Senha");
            AssertionConcern.AssertArgumentNotNull(remetente, "Verifique as configurações de e-mail: Usuário");

            var listaDestinatarios = destinatarios.ToListEmptyWhenNull();
            AssertionConcern.AssertArgumentTrue(listaDestinatarios.Any(), string.Format(Messages.exception_Invalido, "destinatários", GetType().Name));
            AssertionConcern.AssertArgumentLength(assunto, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "assunto", GetType().Name));
            AssertionConcern.AssertArgumentLength(mensagem, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "mensagem", GetType().Name));

            _mail = new MailMessage
            {
                From = remetente,
            };
            // Reply-To is added only when an address text is present, and the null-conditional
            // also covers a null argument.
            if (!string.IsNullOrEmpty(emailRemetenteParaResposta?.Address))
                _mail.ReplyToList.Add(emailRemetenteParaResposta);

            foreach (var destinatario in listaDestinatarios)
                _mail.To.Add(destinatario);

            if (!copiaOculta.IsNull())
                _mail.Bcc.Add(copiaOculta);

            _mail.Subject = assunto;
            // Replaces the DATA_ATUAL_EXTENSO tag with today's long date in the current culture,
            // so the date is fixed when the object is built, not when it is sent.
            mensagem = mensagem.Replace(Enum.TagEmailModelo.DATA_ATUAL_EXTENSO.RetornarDescricao(), DateTime.Now.ToLongDateString());
            _mail.Body = mensagem;
            _mail.IsBodyHtml = true;

            foreach (var anexo in anexos.ToListEmptyWhenNull())
                _mail.Attachments.Add(anexo);

            // The sender address doubles as the SMTP login user name, paired with the given
            // password.
            _smtpCliente = new SmtpClient(servidorSmtp, porta)
            {
                EnableSsl = usaSsl,
                Credentials = new NetworkCredential(remetente.Address, senha)
            };
        }

        public string ServidorSmtp => _smtpCliente.Host;
        public int Porta => _smtpCliente.Port;
        public bool UsaSsl => _smtpCliente.EnableSsl;

        public string EmailRemetente => _mail.From.Address;
        public string NomeRemetente => _mail.From.DisplayName;

        public string Destinatarios => _mail.To.ToString();
        public string Assunto => _mail.Subject;
        public string Mensagem => _mail.Body;
        /// <summary>
        /// The constructor adds no CC entries, so this reads as an empty string.
        /// </summary>
        public string EmailCopia => _mail.CC.ToString();
        public string EmailCopiaOculta => _mail.Bcc.ToString();

        public IEnumerable<string> Anexos
        {
            get
            {
                var enumerador = _mail.Attachments.GetEnumerator();
                var retorno = new List<string>();
                while (enumerador.MoveNext())
                {
                    retorno.Add(enumerador.Current.Name);
                }
                return retorno;
            }
        }

        public async Task Enviar()
        {
            // Adds TLS 1.1 and 1.2 to the process-wide ServicePointManager protocols while keeping
            // any already enabled, so the change affects every later connection in the process.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            await _smtpCliente.SendMailAsync(_mail);
        }

        public void Dispose()
        {
            // Disposing the message also disposes its attachments, including those supplied by the
            // factory.
            _mail.Dispose();
            _smtpCliente.Dispose();
        }
    }
}
