/*
 * Tests EnvioEmailService against a minimal SMTP server on a loopback port and captures the
 * message it sends. The factory gathers the server, port, password, sender, recipients, subject
 * and text, and Criar refuses missing settings with ArgumentException. The server task starts
 * before Enviar so the listener is accepting when the client connects.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Service.EnvioEmail;
using Xunit;

namespace Suite.Tests.NetFramework
{
    public class EnvioEmailTests
    {
        /// <summary>
        /// Answers one SMTP session on this machine and returns what the client sent after DATA.
        /// </summary>
        private static async Task<string> ReceberUmaMensagem(TcpListener ouvinte)
        {
            using (var cliente = await ouvinte.AcceptTcpClientAsync())
            using (var fluxo = cliente.GetStream())
            using (var leitor = new StreamReader(fluxo, Encoding.ASCII))
            using (var escritor = new StreamWriter(fluxo, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" })
            {
                var dados = new StringBuilder();
                // SMTP clients wait for the 220 greeting before sending any command.
                await escritor.WriteLineAsync("220 teste");
                string linha;
                while ((linha = await leitor.ReadLineAsync()) != null)
                {
                    // After DATA, the 354 reply invites the body. Lines are collected until the
                    // lone dot that ends it, and then 250 accepts the message.
                    if (linha.StartsWith("DATA"))
                    {
                        await escritor.WriteLineAsync("354 envie");
                        while ((linha = await leitor.ReadLineAsync()) != ".")
                            dados.AppendLine(linha);
                        await escritor.WriteLineAsync("250 recebida");
                    }
                    else if (linha.StartsWith("QUIT"))
                    {
                        // QUIT ends the loop, so the method returns what DATA collected.
                        await escritor.WriteLineAsync("221 fim");
                        break;
                    }
                    else
                    {
                        // Every other command, such as EHLO, MAIL FROM or RCPT TO, gets a plain
                        // 250 so the client carries on.
                        await escritor.WriteLineAsync("250 ok");
                    }
                }

                return dados.ToString();
            }
        }

        [Fact]
        public async Task An_e_mail_goes_to_the_server_with_the_date_tag_filled_in()
        {
            // Port 0 lets the operating system pick a free port, which is read back from
            // LocalEndpoint.
            var ouvinte = new TcpListener(IPAddress.Loopback, 0);
            ouvinte.Start();
            // Started here and awaited after Enviar, so the server is accepting while the client
            // sends.
            var recebida = ReceberUmaMensagem(ouvinte);

            var servico = new EnvioEmailServiceFactory()
                .SetarServidorSmtp("localhost").SetarPorta(((IPEndPoint)ouvinte.LocalEndpoint).Port).SetarSenha("senha")
                .SetarEmailRemetente("loja@exemplo.com.br", "Loja")
                .AdicionarDestinatarios("ana@exemplo.com.br;;bia@exemplo.com.br")
                .SetarAssunto("Pedido 10").SetarMensagem("Emitido em [DATA_ATUAL_EXTENSO]")
                .Criar();
            await servico.Enviar();
            var mensagem = await recebida;
            // The listener is stopped only after the session has ended.
            ouvinte.Stop();

            // Both addresses from the semicolon-separated list end up in Destinatarios.
            Assert.Contains("ana@exemplo.com.br", servico.Destinatarios);
            Assert.Contains("bia@exemplo.com.br", servico.Destinatarios);
            Assert.Contains("Subject: Pedido 10", mensagem);
            Assert.DoesNotContain("[DATA_ATUAL_EXTENSO]", servico.Mensagem);
            Assert.Contains(DateTime.Now.Year.ToString(), servico.Mensagem);
        }

        [Fact]
        public void An_e_mail_without_recipients_or_server_is_refused()
        {
            // Every setting except the recipients is given, so the refusal is about the
            // recipients.
            var semDestinatario = Assert.Throws<ArgumentException>(() => new EnvioEmailServiceFactory()
                .SetarServidorSmtp("localhost").SetarPorta(25).SetarSenha("senha").SetarEmailRemetente("loja@exemplo.com.br")
                .SetarAssunto("Pedido").SetarMensagem("Texto").Criar());
            Assert.Contains("destinatários", semDestinatario.Message);

            // An empty factory is refused on the SMTP server first, which shows that check comes
            // before the others.
            var semServidor = Assert.Throws<ArgumentException>(() => new EnvioEmailServiceFactory().Criar());
            Assert.Equal("Verifique as configurações de e-mail: Servidor SMTP", semServidor.Message);
        }
    }
}
