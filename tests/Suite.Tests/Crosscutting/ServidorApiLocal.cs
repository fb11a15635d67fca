/*
 * A throwaway HTTP server for the tests. It binds an HttpListener to a free loopback port and
 * publishes the listener's address under the environment variable key it is given. A background
 * loop then handles requests one at a time: it reads the body, records the request in Recebidas,
 * and writes back whatever the handler returns. Dispose clears the variable and closes the
 * listener, which ends the loop.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Suite.Tests.Crosscutting
{
    /// <summary>
    /// A local HTTP server on 127.0.0.1 standing for an outside API in the tests: it records each
    /// request and answers what the test's handler returns. The API's address setting (an
    /// environment variable) points at it while it runs.
    /// </summary>
    public sealed class ServidorApiLocal : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Func<Requisicao, Resposta> _responder;
        private readonly string _chave;

        public ServidorApiLocal(string chaveEndereco, Func<Requisicao, Resposta> responder)
        {
            _chave = chaveEndereco;
            _responder = responder;

            // Port 0 makes the system pick a free port. The TcpListener is only used to learn that
            // number, and it is stopped before HttpListener binds the same port.
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            var porta = ((IPEndPoint)tcp.LocalEndpoint).Port;
            tcp.Stop();

            // HttpListener prefixes must end with "/"; this one matches every path on the port.
            Endereco = $"http://127.0.0.1:{porta}/";
            _listener.Prefixes.Add(Endereco);
            _listener.Start();
            // The variable is set only after the listener has started, so a client reading it
            // finds a server that is already listening.
            Environment.SetEnvironmentVariable(_chave, Endereco);
            // The loop runs on a pool thread and is not awaited; it ends on its own once the
            // listener is closed.
            Task.Run(Atender);
        }

        public string Endereco { get; }

        /// <summary>
        /// The queue is written by the loop thread and read by the test. A request is queued before
        /// its reply is sent, so once the client's await returns, that request is already in
        /// Recebidas.
        /// </summary>
        public ConcurrentQueue<Requisicao> Recebidas { get; } = new ConcurrentQueue<Requisicao>();

        private async Task Atender()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext contexto;
                try
                {
                    // After Dispose closes the listener, GetContextAsync throws, and this return
                    // is the loop's normal way out.
                    contexto = await _listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }

                string corpo;
                // The whole body is read before the handler runs, so the handler can inspect
                // Corpo.
                using (var leitor = new StreamReader(contexto.Request.InputStream, Encoding.UTF8))
                    corpo = leitor.ReadToEnd();

                var requisicao = new Requisicao
                {
                    Metodo = contexto.Request.HttpMethod,
                    Caminho = contexto.Request.Url.PathAndQuery,
                    Corpo = corpo,
                    TipoConteudo = contexto.Request.ContentType,
                    Cabecalhos = new Dictionary<string, string>()
                };
                // Headers are copied into a Dictionary with the default comparer, so lookups such
                // as "Authorization" must use the same case as the one sent.
                foreach (var nome in contexto.Request.Headers.AllKeys)
                    requisicao.Cabecalhos[nome] = contexto.Request.Headers[nome];
                Recebidas.Enqueue(requisicao);

                // A handler that returns null gets the default reply: status 200 with an empty
                // body.
                var resposta = _responder(requisicao) ?? new Resposta();
                contexto.Response.StatusCode = resposta.Status;
                foreach (var cabecalho in resposta.Cabecalhos)
                    contexto.Response.Headers[cabecalho.Key] = cabecalho.Value;
                // A null body is written as zero bytes.
                var bytes = Encoding.UTF8.GetBytes(resposta.Corpo ?? string.Empty);
                // The content type is always JSON, including for plain-text bodies such as an
                // error message.
                contexto.Response.ContentType = "application/json";
                // The length is set before any write, so the response is not sent chunked.
                contexto.Response.ContentLength64 = bytes.Length;
                contexto.Response.OutputStream.Write(bytes, 0, bytes.Length);
                // Close sends the response and frees the context before the loop waits for the
                // next request.
                contexto.Response.Close();
            }
        }

        public void Dispose()
        {
            // The variable is cleared first, so nothing reads the address of a listener that is
            // about to close.
            Environment.SetEnvironmentVariable(_chave, null);
            _listener.Close();
        }

        public class Requisicao
        {
            public string Metodo { get; set; }
            public string Caminho { get; set; }
            public string Corpo { get; set; }
            public string TipoConteudo { get; set; }
            public Dictionary<string, string> Cabecalhos { get; set; }
        }

        public class Resposta
        {
            /// <summary>
            /// Status defaults to 200, so a Resposta given only a body is a success.
            /// </summary>
            public int Status { get; set; } = 200;
            public string Corpo { get; set; }
            /// <summary>
            /// Headers starts out as an empty dictionary, so tests can add entries with collection
            /// initializers, as the 429 case in ApiIfoodTests does.
            /// </summary>
            public Dictionary<string, string> Cabecalhos { get; set; } = new Dictionary<string, string>();

            public static Resposta Json(string corpo, int status = 200)
            {
                return new Resposta { Corpo = corpo, Status = status };
            }
        }
    }
}
