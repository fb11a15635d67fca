/*
 * Sends transport-operation declarations, closures and cancellations as JSON POSTs to the PEF web
 * service over TLS with a client certificate. Each outcome comes back as a Result rather than an
 * exception. Each Post method picks the homologation or production base URL, takes an HttpClient
 * cached per certificate thumbprint, posts, and maps the reply: an error status becomes a message
 * taken from the body, an empty body a fixed failure, a parseable body Success, and an unparseable
 * body extracted or truncated text. Cancellation and timeouts give one timeout message; other
 * exceptions give a message with the URL and every inner exception. The client cache and base URLs
 * are static and shared by all calls, and only the declaration post writes to CiotLog.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Models;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes
{
    internal static class PefHttpClient
    {
        // The agency's addresses may be replaced in the program's configuration file (appSettings).
        public static readonly string UrlBaseHomologacao = System.Configuration.ConfigurationManager.AppSettings["PefHttpClient.UrlBaseHomologacao"] ?? "https://appservices-hml.antt.gov.br/pefServices";
        public static readonly string UrlBaseProducao = System.Configuration.ConfigurationManager.AppSettings["PefHttpClient.UrlBaseProducao"] ?? "https://appservices.antt.gov.br/pefServices";

        /// <summary>
        /// Each path is appended to the base by plain concatenation, so the base is expected to
        /// have no trailing slash.
        /// </summary>
        private const string CaminhoDeclaracao = "/api/DeclaracaoOperacaoTransporte";
        private const string CaminhoCancelamento = "/api/CancelamentoOperacaoTransporte";
        private const string CaminhoEncerramento = "/api/EncerramentoOperacaoTransporte";

        /// <summary>
        /// Holds one client per certificate thumbprint, shared across threads and kept for the life
        /// of the process. Nothing in this class removes or disposes entries.
        /// </summary>
        private static readonly ConcurrentDictionary<string, HttpClient> Clients
            = new ConcurrentDictionary<string, HttpClient>();

        /// <summary>
        /// Include is also the library default. What decides the output is the DTOs' per-property
        /// attributes: members without NullValueHandling.Ignore are written as null. Replies are
        /// read back with default settings, not these.
        /// </summary>
        private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Include
        };

        /// <summary>
        /// true selects UrlBaseHomologacao and false selects UrlBaseProducao. The result is that
        /// base plus the fixed API path.
        /// </summary>
        public static string ObterUrlDeclaracao(bool isHomologacao)
            => (isHomologacao ? UrlBaseHomologacao : UrlBaseProducao) + CaminhoDeclaracao;

        public static string ObterUrlCancelamento(bool isHomologacao)
            => (isHomologacao ? UrlBaseHomologacao : UrlBaseProducao) + CaminhoCancelamento;

        public static string ObterUrlEncerramento(bool isHomologacao)
            => (isHomologacao ? UrlBaseHomologacao : UrlBaseProducao) + CaminhoEncerramento;

        /// <summary>
        /// Public so callers can obtain the same JSON text that PostDeclaracaoAsync sends and logs.
        /// </summary>
        public static string SerializarRequest(PefDeclaracaoOperacaoTransporteRequestDto request)
            => JsonConvert.SerializeObject(request, JsonSettings);

        /// <summary>
        /// Failures come back as a failed Result carrying a readable message, except for errors in
        /// the setup steps that run before the try.
        /// </summary>
        public static async Task<Result<PefDeclaracaoOperacaoTransporteResponseDto>> PostDeclaracaoAsync(
            PefDeclaracaoOperacaoTransporteRequestDto request,
            X509Certificate2 certificate,
            bool isHomologacao,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            string url = ObterUrlDeclaracao(isHomologacao);
            // Client lookup and log initialisation run before the try, so a null certificate, or
            // anything these calls throw, escapes as a faulted task instead of a failed Result.
            HttpClient client = ObterOuCriarCliente(certificate);
            CiotLog.Init();

            try
            {
                string json = SerializarRequest(request);
                // The request is logged before the post, so it is recorded even when the call then
                // fails.
                CiotLog.CriarLog($"Json para geração do CIOT: {json}", false);

                using (StringContent content = new StringContent(json, Encoding.UTF8, "application/json"))
                using (HttpResponseMessage httpResponse = await client.PostAsync(url, content, cancellationToken))
                {
                    // The body is read before the status check so that both the error path and the
                    // success path can use it. With PostAsync's default completion option it is
                    // already buffered by this point.
                    string body = await httpResponse.Content.ReadAsStringAsync();

                    CiotLog.CriarLog($"Json retorno geração do CIOT: {body}", false);

                    // Any status outside 2xx becomes a failure. The message comes from the body's
                    // JSON when it has one; otherwise it is the status plus up to 2000 characters
                    // of the body.
                    if (!httpResponse.IsSuccessStatusCode)
                    {
                        string msg = ExtrairMensagemErro(body, (int)httpResponse.StatusCode);
                        return Result<PefDeclaracaoOperacaoTransporteResponseDto>.Failure(msg);
                    }

                    // A 2xx reply with a blank body is treated as a failure, not as an empty
                    // success.
                    if (string.IsNullOrWhiteSpace(body))
                        return Result<PefDeclaracaoOperacaoTransporteResponseDto>.Failure("Resposta vazia do WebService PEF.");

                    try
                    {
                        PefDeclaracaoOperacaoTransporteResponseDto? parsed =
                            JsonConvert.DeserializeObject<PefDeclaracaoOperacaoTransporteResponseDto>(body);
                        // A null result, such as a body consisting of the literal null, raises
                        // InvalidOperationException. The JsonException handler below does not
                        // catch it, so the outer general handler reports it.
                        if (parsed == null)
                            throw new InvalidOperationException("Desserialização retornou null.");
                        return Result<PefDeclaracaoOperacaoTransporteResponseDto>.Success(parsed);
                    }
                    catch (JsonException jex)
                    {
                        CiotLog.CriarLog($"Erro geração do CIOT: {HelperException.GetLastException(jex).Message}", false);

                        string msg = TentarExtrairMensagens(body)
                                     ?? $"Resposta da ANTT: {Truncar(body, 2000)}";
                        return Result<PefDeclaracaoOperacaoTransporteResponseDto>.Failure(msg);
                    }
                }
            }
            catch (OperationCanceledException)
            {
                return Result<PefDeclaracaoOperacaoTransporteResponseDto>.Failure(
                    "Tempo esgotado ao conectar com o WebService PEF/ANTT.");
            }
            catch (Exception ex)
            {
                // Covers connection, TLS and other unexpected errors. The URL and the whole
                // inner-exception chain are put into the message.
                return Result<PefDeclaracaoOperacaoTransporteResponseDto>.Failure(
                    $"Erro ao conectar com o WebService PEF/ANTT ({url}): {BuildMessage(ex)}");
            }
        }

        /// <summary>
        /// Follows the same flow as PostDeclaracaoAsync, for closing an operation, but without any
        /// logging.
        /// </summary>
        public static async Task<Result<PefEncerramentoResponseDto>> PostEncerramentoAsync(
            PefEncerramentoRequestDto request,
            X509Certificate2 certificate,
            bool isHomologacao,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            string url = ObterUrlEncerramento(isHomologacao);
            HttpClient client = ObterOuCriarCliente(certificate);

            try
            {
                // Serialized inline with the shared settings, so null handling matches the
                // declaration post.
                string json = JsonConvert.SerializeObject(request, JsonSettings);
                using (StringContent content = new StringContent(json, Encoding.UTF8, "application/json"))
                using (HttpResponseMessage httpResponse = await client.PostAsync(url, content, cancellationToken))
                {
                    string body = await httpResponse.Content.ReadAsStringAsync();

                    if (!httpResponse.IsSuccessStatusCode)
                    {
                        string msg = ExtrairMensagemErro(body, (int)httpResponse.StatusCode);
                        return Result<PefEncerramentoResponseDto>.Failure(msg);
                    }

                    if (string.IsNullOrWhiteSpace(body))
                        return Result<PefEncerramentoResponseDto>.Failure("Resposta vazia do WebService PEF.");

                    try
                    {
                        PefEncerramentoResponseDto? parsed =
                            JsonConvert.DeserializeObject<PefEncerramentoResponseDto>(body);
                        if (parsed == null)
                            throw new InvalidOperationException("Desserializacao retornou null.");
                        return Result<PefEncerramentoResponseDto>.Success(parsed);
                    }
                    catch (JsonException)
                    {
                        // Example: a 2xx body of {"Mensagem":["A","B"]} cannot fill the string
                        // Mensagem of the response DTO. Deserialization fails, and the two texts
                        // are returned on separate lines.
                        string msg = TentarExtrairMensagens(body)
                                     ?? $"Resposta da ANTT: {Truncar(body, 2000)}";
                        return Result<PefEncerramentoResponseDto>.Failure(msg);
                    }
                }
            }
            catch (OperationCanceledException)
            {
                return Result<PefEncerramentoResponseDto>.Failure(
                    "Tempo esgotado ao conectar com o WebService PEF/ANTT.");
            }
            catch (Exception ex)
            {
                return Result<PefEncerramentoResponseDto>.Failure(
                    $"Erro ao conectar com o WebService PEF/ANTT ({url}): {BuildMessage(ex)}");
            }
        }

        /// <summary>
        /// Follows the same flow as PostEncerramentoAsync, for cancelling an operation. The reply's
        /// Sucesso flag, not this Result, tells whether the service accepted the cancellation.
        /// </summary>
        public static async Task<Result<PefCancelamentoResponseDto>> PostCancelamentoAsync(
            PefCancelamentoRequestDto request,
            X509Certificate2 certificate,
            bool isHomologacao,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            string url = ObterUrlCancelamento(isHomologacao);
            HttpClient client = ObterOuCriarCliente(certificate);

            try
            {
                string json = JsonConvert.SerializeObject(request, JsonSettings);
                using (StringContent content = new StringContent(json, Encoding.UTF8, "application/json"))
                using (HttpResponseMessage httpResponse = await client.PostAsync(url, content, cancellationToken))
                {
                    string body = await httpResponse.Content.ReadAsStringAsync();

                    if (!httpResponse.IsSuccessStatusCode)
                    {
                        string msg = ExtrairMensagemErro(body, (int)httpResponse.StatusCode);
                        return Result<PefCancelamentoResponseDto>.Failure(msg);
                    }

                    if (string.IsNullOrWhiteSpace(body))
                        return Result<PefCancelamentoResponseDto>.Failure("Resposta vazia do WebService PEF.");

                    try
                    {
                        PefCancelamentoResponseDto? parsed =
                            JsonConvert.DeserializeObject<PefCancelamentoResponseDto>(body);
                        if (parsed == null)
                            throw new InvalidOperationException("Desserializacao retornou null.");
                        return Result<PefCancelamentoResponseDto>.Success(parsed);
                    }
                    catch (JsonException)
                    {
                        string msg = TentarExtrairMensagens(body)
                                     ?? $"Resposta da ANTT: {Truncar(body, 2000)}";
                        return Result<PefCancelamentoResponseDto>.Failure(msg);
                    }
                }
            }
            catch (OperationCanceledException)
            {
                return Result<PefCancelamentoResponseDto>.Failure(
                    "Tempo esgotado ao conectar com o WebService PEF/ANTT.");
            }
            catch (Exception ex)
            {
                return Result<PefCancelamentoResponseDto>.Failure(
                    $"Erro ao conectar com o WebService PEF/ANTT ({url}): {BuildMessage(ex)}");
            }
        }

        /// <summary>
        /// The thumbprint is the key. Two certificate objects for the same certificate share one
        /// client, and a renewed certificate gets a new one.
        /// </summary>
        private static HttpClient ObterOuCriarCliente(X509Certificate2 certificate)
        {
            // 1 HttpClient por thumbprint de certificado, reaproveitado entre threads.
            string key = certificate.Thumbprint;
            // On concurrent first use the factory may run more than once, but only one client is
            // stored and returned to all callers.
            return Clients.GetOrAdd(key, _ => CriarCliente(certificate));
        }

        /// <summary>
        /// Builds a client that presents the given certificate and accepts only server certificates
        /// without policy errors. The TLS 1.2 assignment just above sets ServicePointManager for
        /// the whole process, replacing any other enabled protocols. It runs again each time a new
        /// thumbprint is seen.
        /// </summary>
        private static HttpClient CriarCliente(X509Certificate2 certificate)
        {
            // TLS 1.2 obrigatório.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // WebRequestHandler exposes both the client-certificate list and the server validation
            // callback that are set below.
            WebRequestHandler handler = new WebRequestHandler();

            // Returns the platform's own verdict. A name mismatch, a missing chain or any chain
            // error rejects the connection.
            handler.ServerCertificateValidationCallback = delegate (
                object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors errors)
            {
                return errors == SslPolicyErrors.None;
            };

            // The certificate is presented during the handshake for mutual TLS and needs its
            // private key for this to work.
            handler.ClientCertificates.Add(certificate);

            // disposeHandler true ties the handler's lifetime to the client. The 60-second timeout
            // covers each whole request, including reading the buffered body.
            HttpClient client = new HttpClient(handler, disposeHandler: true)
            {
                Timeout = TimeSpan.FromSeconds(60)
            };
            // Default headers apply to every post from this client. JSON is requested, and a fixed
            // product token with version 1.0 is sent as User-Agent.
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            client.DefaultRequestHeaders.UserAgent.Add(
                new ProductInfoHeaderValue("ZenrizoWeb-PEF", "1.0"));

            return client;
        }

        /// <summary>
        /// Flattens the exception chain into one line. An outer message "A" with inner "B" and
        /// innermost "C" gives "A | B | C".
        /// </summary>
        private static string BuildMessage(Exception ex)
        {
            string message = ex.Message;
            for (Exception? inner = ex.InnerException; inner != null; inner = inner.InnerException)
                message += " | " + inner.Message;
            return message;
        }

        /// <summary>
        /// Prefers messages the service put in the JSON body. Otherwise it returns the numeric
        /// status with the body cut to 2000 characters, for example a 503 with an HTML page.
        /// </summary>
        private static string ExtrairMensagemErro(string body, int statusCode)
        {
            string? extracted = TentarExtrairMensagens(body);
            if (extracted != null)
                return extracted;
            return $"ANTT respondeu HTTP {statusCode}: {Truncar(body, 2000)}";
        }

        /// <summary>
        /// Returns null for blank or non-JSON bodies, or when no known key holds a usable message,
        /// so callers can fall back to the raw text.
        /// </summary>
        private static string? TentarExtrairMensagens(string body)
        {
            if (string.IsNullOrWhiteSpace(body))
                return null;

            try
            {
                // Parse throws a JsonReaderException, caught below, both for text that is not JSON
                // and for a top-level array.
                JObject root = JObject.Parse(body);

                // ANTT usa chave "Mensagem" (case-sensitive) sendo um array de strings.
                JToken? mensagemToken = root["Mensagem"] ?? root["mensagem"];
                // The key lookup is case-sensitive, hence the lower-case retry. Only an array
                // value is used here: {"Mensagem":["A","B"]} yields "A" and "B" joined by the
                // platform newline. An empty array falls through to the keys below.
                if (mensagemToken != null && mensagemToken.Type == JTokenType.Array)
                {
                    string[]? itens = mensagemToken.ToObject<string[]>();
                    if (itens != null && itens.Length > 0)
                        return string.Join(Environment.NewLine, itens);
                }

                // Fallbacks comuns.
                string[] chaves = { "message", "Message", "mensagem", "error_description" };
                // Keys are tried in this order, and the first one holding a non-blank string wins.
                // Numbers, objects and arrays under these keys are skipped.
                foreach (string chave in chaves)
                {
                    JToken? token = root[chave];
                    if (token != null && token.Type == JTokenType.String)
                    {
                        string? str = token.Value<string>();
                        if (!string.IsNullOrWhiteSpace(str))
                            return str;
                    }
                }
            }
            catch (JsonException)
            {
                // body nao e JSON — caller usa o fallback com o body bruto.
            }

            // Reached when the JSON has none of the expected keys holding usable text.
            return null;
        }

        /// <summary>
        /// Null gives an empty string. A text longer than max keeps its first max characters plus
        /// "...", so 2500 characters with max 2000 become 2003.
        /// </summary>
        private static string Truncar(string? s, int max)
        {
            if (string.IsNullOrEmpty(s)) return s ?? string.Empty;
            return s.Length <= max ? s : s.Substring(0, max) + "...";
        }
    }
}
