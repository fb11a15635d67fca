/*
 * Decides whether the machine can reach the internet through a chain of checks. It first sends an
 * HTTP GET with a three-second timeout. If that throws, it pings two configured hosts with
 * one-second timeouts, and then a third host with a three-second ping. Each failed step is logged,
 * the first success ends the chain, and only a failure of the last ping escapes as an exception.
 * Validar and CheckForInternetConnection throw when there is no connection, while
 * IsConnectedToInternet turns that into false.
 */
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Logging;
using System;
using System.Configuration;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Util
{
    public class ConexaoInternet
    {
        public static void Validar()
        {
            CheckForInternetConnection();
        }

        public static void CheckForInternetConnection()
        {
            var recoveryUrl = Endereco("ConexaoInternet.Url", "http://www.msftconnecttest.com/connecttest.txt");
            try
            {
                GetPage(recoveryUrl);
            }
            catch (Exception ex)
            {
                LoggerFactory
                    .CreateLog()
                    .LogError($"Erro ao testar conexão com a internet. Url: {recoveryUrl}", ex);

                // A failed ping here is already logged and returns false, so the chain moves on to
                // the next host instead of throwing.
                if (VerificarInternet(Endereco("ConexaoInternet.Host1", "1.1.1.1"), 1000))
                    return;

                if (VerificarInternet(Endereco("ConexaoInternet.Host2", "www.opendns.com"), 1000))
                    return;

                // This is the last check, and unlike the two above it throws when the ping fails;
                // that exception is what reaches callers.
                CheckInternetConnection(Endereco("ConexaoInternet.Host3", "8.8.8.8"));
            }
        }

        /// <summary>
        /// The address the program's configuration file gives under chave (appSettings), so that
        /// a run away from the internet can point the check at this machine; padrao without one.
        /// </summary>
        private static string Endereco(string chave, string padrao)
        {
            return ConfigurationManager.AppSettings[chave] ?? padrao;
        }

        public static bool IsConnectedToInternet()
        {
            try
            {
                CheckForInternetConnection();
                return true;
            }
            catch (Exception)
            {
                // Any exception from the chain, including the final wrapped one, counts as no
                // connection.
                return false;
            }
        }

        private static void GetPage(string url)
        {
            var wreq = (HttpWebRequest)WebRequest.Create(url);
            wreq.Timeout = 3000;

            // GetResponse itself throws on timeouts and error statuses, and the catch in
            // CheckForInternetConnection receives those exceptions.
            var hwres = (HttpWebResponse)wreq.GetResponse();

            // A status that doesn't throw but isn't 200 is also treated as a failure.
            if (hwres.StatusCode != HttpStatusCode.OK)
                throw new Exception(hwres.StatusDescription);

            hwres.Close();
        }

        /// <summary>
        /// Verificar internet a partir de ping no host informado
        /// </summary>
        /// <param name="host">Link</param>
        /// <param name="timeOut">Tempo de resposta</param>
        private static bool VerificarInternet(string host, int timeOut)
        {
            LoggerFactory.SetCurrent(new TraceSourceLogFactory());

            try
            {
                Ping myPing = new Ping();
                byte[] buffer = Encoding.ASCII.GetBytes("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");
                PingOptions pingOptions = new PingOptions();
                pingOptions.DontFragment = true;
                PingReply reply = myPing.Send(host, timeOut, buffer, pingOptions);

                // A reply with any status other than Success, such as a timeout, counts as
                // unreachable.
                return reply != null && reply.Status == IPStatus.Success;
            }
            catch (Exception ex)
            {
                LoggerFactory
                   .CreateLog()
                   .LogError($"Erro ao testar conexão com a internet. Host: {host}. Timeout: {timeOut}.", ex);

                return false;
            }
        }

        /// <summary>
        /// Verificar internet a partir de ping com IP do google
        /// </summary>
        private static void CheckInternetConnection(string host = "8.8.8.8", int timeOut = 3000)
        {
            LoggerFactory.SetCurrent(new TraceSourceLogFactory());

            // Declared outside the try so that the log line can show the reply status when Send
            // returned and the status check threw.
            PingReply reply = null;

            Ping myPing = new Ping();
            byte[] buffer = Encoding.ASCII.GetBytes("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");
            PingOptions pingOptions = new PingOptions();
            pingOptions.DontFragment = true;

            try
            {
                reply = myPing.Send(host, timeOut, buffer, pingOptions);

                if (reply != null && reply.Status != IPStatus.Success)
                    throw new Exception(reply.Status.ToString());
            }
            catch (Exception ex)
            {
                LoggerFactory
                    .CreateLog()
                    .LogError($"Erro ao testar conexão com a internet. Host: {host}. Timeout: {timeOut}. Ping resposta {reply?.Status}", ex);

                // Every failure, including a non-success status such as TimedOut, leaves as one
                // exception whose message starts with the no-connection text and ends with the
                // cause.
                throw new Exception("Sem conexão com a internet. " + ex.Message);
            }
        }
    }
}
