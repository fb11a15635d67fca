/*
 * Drives a CompanyTec device over a TCP socket. Abrir connects with keep-alive and then sends two
 * clock-setting commands, Escrever sends one ASCII command and reads one reply, and Fechar shuts
 * the socket down. The private helpers run their action only while Aberta is true, so calls on a
 * closed port are skipped rather than failing.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.CompanyTec
{
    public class CompanyTecSocketPort : ICompanyTecPorta
    {
        private readonly IPEndPoint _remoteEp;
        private TcpClient _tcpClient;
        /// <summary>
        /// Escrever reads at most this many bytes per command; anything beyond that stays unread in
        /// the socket.
        /// </summary>
        private const int TamanhoBuffer = 1024;

        public bool Aberta
        {
            get { return _tcpClient != null && _tcpClient.Connected; }
        }

        public bool PossuiDadosParaReceber
        {
            get { return _tcpClient != null && _tcpClient.Available > 0; }
        }

        public CompanyTecSocketPort(string host, int porta)
        {
            // IPAddress.Parse accepts only a literal address, so passing a host name makes the
            // constructor throw.
            _remoteEp = new IPEndPoint(IPAddress.Parse(host), porta);
        }

        public void Abrir()
        {
            ExecutarQuandoNaoConectado(() =>
            {
                _tcpClient = new TcpClient();
                _tcpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
                _tcpClient.Client.Connect(_remoteEp);
            });
        }

        /// <summary>
        /// When already connected nothing runs, so neither a reconnect nor the clock commands
        /// repeat. Otherwise the connect action runs first, because both Escrever calls need the
        /// open socket.
        /// </summary>
        private void ExecutarQuandoNaoConectado(Action comando)
        {
            if (Aberta)
            {
                return;
            }

            comando();
            Escrever(CompanyTecComandos.ComandoAjustarHora());
            Escrever(CompanyTecComandos.ComandoAjustarData());
        }

        public void Fechar()
        {
            ExecutarQuandoConectado(() =>
            {
                _tcpClient.Client.Shutdown(SocketShutdown.Both);
                _tcpClient.Client.Close();
                _tcpClient.Client.Dispose();
            });
        }

        private void ExecutarQuandoConectado(Action comando)
        {
            if (Aberta)
            {
                comando();
            }
        }

        public string Escrever(ICompanyTecComando comando)
        {
            var bytesToSend = Encoding.ASCII.GetBytes(comando.ComandoCompleto);
            Enviar(() => _tcpClient.Client.Send(bytesToSend));

            // The reply is awaited only by sleeping for the command's TimeOut. If nothing has
            // arrived by then, Receber returns 0 and the result is an empty string.
            Thread.Sleep(comando.TimeOut);
            var bytesAReceber = new byte[TamanhoBuffer];
            var c = Receber(() => _tcpClient.Client.Receive(bytesAReceber, bytesAReceber.Length, SocketFlags.None));
            // Every occurrence of the text (0) is removed from the decoded reply.
            return Encoding.ASCII.GetString(bytesAReceber, 0, c).Replace("(0)", "");
        }

        private void Enviar(Func<int> comando)
        {
            if (Aberta)
            {
                comando();
            }
        }

        private int Receber(Func<int> comando)
        {
            return (Aberta && PossuiDadosParaReceber) ? comando() : 0;
        }
    }
}
