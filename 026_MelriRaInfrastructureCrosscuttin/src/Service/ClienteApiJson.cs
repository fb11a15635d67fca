/*
 * Wraps one HttpClient per instance for calls to an outside JSON API. Each call resolves the
 * address anew from the setting key given to the constructor, adds its own headers, sends the
 * request, reads the whole answer as text, and then either returns it or throws. EnviarJsonAsync
 * serializes a body, goes through EnviarAsync and deserializes the answer, using one shared
 * setting that drops nulls and skips unknown members. The instance owns its HttpClient and
 * releases it in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service
{
    /// <summary>
    /// The HTTP side shared by the clients of outside web APIs: JSON bodies in and out, the base
    /// address from a setting (see <see cref="ConfiguracaoApiExterna"/>), an optional proxy, and an
    /// error answer turned into the exception the client chooses.
    /// </summary>
    public class ClienteApiJson : IDisposable
    {
        /// <summary>
        /// One shared instance for PATCH, built from the method name.
        /// </summary>
        public static readonly HttpMethod Patch = new HttpMethod("PATCH");

        /// <summary>
        /// These settings are used both ways: null properties are left out of request bodies, and
        /// answer fields with no matching member are skipped instead of causing an error.
        /// </summary>
        public static readonly JsonSerializerSettings ConfiguracaoJson = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            MissingMemberHandling = MissingMemberHandling.Ignore
        };

        /// <summary>
        /// This is the key of the base-address setting, not the address itself; it is looked up on
        /// every request.
        /// </summary>
        private readonly string _chaveEndereco;
        private readonly HttpClient _httpClient;

        public ClienteApiJson(string chaveEndereco, IWebProxy proxy = null)
        {
            _chaveEndereco = chaveEndereco;
            // With a proxy, a handler with UseProxy set is built; without one, HttpClient uses its
            // default handler.
            _httpClient = proxy == null
                ? new HttpClient()
                : new HttpClient(new HttpClientHandler { Proxy = proxy, UseProxy = true });
        }

        /// <summary>
        /// Headers sent with every request (authorization, API keys).
        /// </summary>
        public HttpRequestHeaders Cabecalhos => _httpClient.DefaultRequestHeaders;

        /// <summary>
        /// Builds the exception for an answer that is not a success, from the answer and its text.
        /// </summary>
        public Func<HttpResponseMessage, string, Exception> CriarExcecao { get; set; }

        /// <summary>
        /// A null or empty path gives the base address itself. Otherwise leading slashes are
        /// trimmed so the path is resolved relative to the base: a base ending in .../api/ with
        /// path /orders gives .../api/orders. If the base does not end in a slash, its last segment
        /// is replaced instead.
        /// </summary>
        public Uri Endereco(string caminho)
        {
            var baseUri = ConfiguracaoApiExterna.ObterEndereco(_chaveEndereco);

            return string.IsNullOrEmpty(caminho) ? baseUri : new Uri(baseUri, caminho.TrimStart('/'));
        }

        public async Task<string> EnviarAsync(HttpMethod metodo, string caminho, HttpContent conteudo = null, IDictionary<string, string> cabecalhos = null)
        {
            // The message disposes the given content along with itself.
            using (var requisicao = new HttpRequestMessage(metodo, Endereco(caminho)) { Content = conteudo })
            {
                // Per-call headers are added to this message only, and without validation, so
                // values the typed header parser would reject are still added.
                if (cabecalhos != null)
                    foreach (var cabecalho in cabecalhos)
                        requisicao.Headers.TryAddWithoutValidation(cabecalho.Key, cabecalho.Value);

                using (var resposta = await _httpClient.SendAsync(requisicao).ConfigureAwait(false))
                {
                    // The answer text is read before the status check so the error path has the
                    // body to report.
                    var texto = resposta.Content == null ? string.Empty : await resposta.Content.ReadAsStringAsync().ConfigureAwait(false);

                    // If CriarExcecao is unset or returns null, an HttpRequestException is thrown
                    // instead, with the code, reason and text, for example "404 Not Found: "
                    // followed by the body.
                    if (!resposta.IsSuccessStatusCode)
                        throw CriarExcecao?.Invoke(resposta, texto) ?? new HttpRequestException($"{(int)resposta.StatusCode} {resposta.ReasonPhrase}: {texto}");

                    return texto;
                }
            }
        }

        public async Task<T> EnviarJsonAsync<T>(HttpMethod metodo, string caminho, object corpo = null, IDictionary<string, string> cabecalhos = null)
        {
            // A null body sends no content at all, rather than the JSON text null.
            var texto = await EnviarAsync(metodo, caminho, corpo == null ? null : ConteudoJson(corpo), cabecalhos).ConfigureAwait(false);

            return Ler<T>(texto);
        }

        public static HttpContent ConteudoJson(object corpo)
        {
            return new StringContent(JsonConvert.SerializeObject(corpo, ConfiguracaoJson), Encoding.UTF8, "application/json");
        }

        public static T Ler<T>(string texto)
        {
            // An empty or whitespace-only answer, such as a 204 with no body, gives default(T):
            // null for reference types and 0 or false for value types.
            if (string.IsNullOrWhiteSpace(texto))
                return default(T);

            // For string, the raw text is returned without parsing, so a JSON string answer keeps
            // its quotes.
            if (typeof(T) == typeof(string))
                return (T)(object)texto;

            return JsonConvert.DeserializeObject<T>(texto, ConfiguracaoJson);
        }

        public void Dispose()
        {
            // This disposes the HttpClient the constructor created, which also disposes the
            // handler built for a proxy.
            _httpClient.Dispose();
        }
    }
}
