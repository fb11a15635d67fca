/*
 * Email-sending contract exposing read-only SMTP server, port, SSL flag, sender, recipients,
 * subject, body, copy and blind-copy addresses, and attachment strings. Enviar sends
 * asynchronously and Dispose releases the service. A separate factory creates new instances
 * through Criar.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail
{
    public interface IEnvioEmailService
    {
        Task Enviar();
        void Dispose();

        string ServidorSmtp { get; }
        int Porta { get; }
        bool UsaSsl { get; }
        string EmailRemetente { get; }
        string NomeRemetente { get; }
        string Destinatarios { get; }
        string Assunto { get; }
        string Mensagem { get; }
        string EmailCopia { get; }
        string EmailCopiaOculta { get; }
        IEnumerable<string> Anexos { get; }
    }

    public interface IEnvioEmailServiceFactory
    {
        IEnvioEmailService Criar();
    }
}
