/*
 * Every public call picks a path, an optional body and optional Idempotency-Key and X-Request-Id
 * headers, then funnels into EnviarAsync. EnviarAsync first runs EntrarAsync, which refreshes the
 * bearer token in the shared Credentials object when it is empty or past ExpirationTime. It then
 * adds the Authorization header, sends through ClienteApiJson and parses the answer text into the
 * requested type. Error answers reach callers through the CriarExcecao hook set in the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Authentication;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Banco;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Boleto;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Conta;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Shipay;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Transferencia;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar
{
    /// <summary>
    /// Client of the payments platform (DePagar): slips (boletos) and wallet charges (Shipay). It
    /// signs in with the company's user and password when its token is missing or expired, sends
    /// each request to the address of the setting "ApiDePagar.Endereco" with the token, and turns an
    /// error answer into <see cref="ApiDePagarException"/>. Transactions (v2) carry an idempotency
    /// key, so a repeated request does not issue twice.
    /// </summary>
    public class ApiDePagar : IDisposable
    {
        public const string ChaveEndereco = "ApiDePagar.Endereco";

        private readonly ClienteApiJson _cliente;
        /// <summary>
        /// Held by reference: EntrarAsync writes the new token and expiry back into this object, so
        /// the caller's instance and any other client built on it see the refreshed token.
        /// </summary>
        private readonly Credentials _credentials;

        public ApiDePagar(Credentials credentials, IWebProxy proxy)
        {
            _credentials = credentials;
            // When ClienteApiJson calls this hook, the exception carries the HTTP status and raw
            // body, so callers can test RejeicaoDefinitiva before retrying.
            _cliente = new ClienteApiJson(ChaveEndereco, proxy)
            {
                CriarExcecao = (resposta, conteudo) => new ApiDePagarException(resposta.StatusCode, conteudo)
            };
        }

        public Task<T> GetAsync<T>(IApiDePagar requisicao)
        {
            // No body and no extra headers; the request object supplies only its Endpoint.
            return EnviarAsync<T>(HttpMethod.Get, requisicao.Endpoint, null, null);
        }

        public Task<T> PostAsync<T>(IApiDePagar requisicao)
        {
            // The request object itself is the JSON body; request classes such as BaixarBoleto
            // mark Endpoint with JsonIgnore, so only their data fields are sent.
            return EnviarAsync<T>(HttpMethod.Post, requisicao.Endpoint, requisicao, null);
        }

        /// <summary>
        /// Posts a transaction with its idempotency key (the same key gives the same transaction)
        /// and an id for this request.
        /// </summary>
        public Task<T> PostTransacaoV2Async<T>(IApiDePagar requisicao, string idempotencyKey, string requestId = null)
        {
            // Cabecalhos leaves out a null or empty key or id instead of sending an empty header.
            return EnviarAsync<T>(HttpMethod.Post, requisicao.Endpoint, requisicao, Cabecalhos(idempotencyKey, requestId));
        }

        /// <summary>
        /// Changes a slip (its due date) as a transaction.
        /// </summary>
        public Task<AlteracaoResponse> PatchTransacaoV2Async(AlteracaoResponse alteracao, string idBoleto, string idempotencyKey)
        {
            // The caller's key decides whether a repeat is the same change; the request id is a
            // new GUID on every call.
            return EnviarAsync<AlteracaoResponse>(ClienteApiJson.Patch, $"v2/transacoes/boleto/{idBoleto}", alteracao, Cabecalhos(idempotencyKey, Guid.NewGuid().ToString()));
        }

        /// <summary>
        /// Reads a transaction whose answer the platform holds until it is ready (or its wait ends).
        /// </summary>
        public Task<T> WaitTransacaoV2Async<T>(IApiDePagar requisicao, string requestId)
        {
            // The null key means only X-Request-Id is added.
            return EnviarAsync<T>(HttpMethod.Get, requisicao.Endpoint, null, Cabecalhos(null, requestId));
        }

        public Task<BoletoResponse> ObterBoleto(string idBoleto)
        {
            return EnviarAsync<BoletoResponse>(HttpMethod.Get, $"v2/transacoes/boleto/{idBoleto}", null, null);
        }

        /// <summary>
        /// Waits up to the given seconds for a slip's status to pass the given version, and reads it.
        /// </summary>
        public Task<BoletoResponse> AguardarEmissaoBoleto(string idTransacao, int afterVersion, int timeoutSegundos = 25)
        {
            // Example: idTransacao "abc", afterVersion 3 and the default timeout give
            // v2/transacoes/boleto/abc/aguardar?after_version=3&timeout=25.
            return EnviarAsync<BoletoResponse>(HttpMethod.Get, $"v2/transacoes/boleto/{idTransacao}/aguardar?after_version={afterVersion}&timeout={timeoutSegundos}", null, null);
        }

        public Task<AlteracaoResponse> AlterarVencimentoBoleto(string idBoleto, DateTime dataVencimento, string idempotencyKey)
        {
            // The PATCH body is an AlteracaoResponse with only data_de_vencimento set; id, status
            // and mensagem stay null.
            return PatchTransacaoV2Async(AlteracaoResponse.Criar().ComData(dataVencimento), idBoleto, idempotencyKey);
        }

        public Task<BaixaResponse> EfetuarBaixaBoleto(string idBoleto)
        {
            // Goes through PostAsync, so no idempotency key is sent, unlike the v2 transaction
            // calls.
            return PostAsync<BaixaResponse>(BaixarBoleto.Criar().ComIdBoleto(idBoleto));
        }

        public async Task<IEnumerable<ContasDto>> ObterBancos()
        {
            // A null parse result becomes an empty list, so callers can enumerate without a null
            // check.
            return await EnviarAsync<List<ContasDto>>(HttpMethod.Get, "v2/contas", null, null).ConfigureAwait(false) ?? new List<ContasDto>();
        }

        public Task<BancosHomologadosResponse> ObterBancosHomologados()
        {
            return GetAsync<BancosHomologadosResponse>(ObterListaBancosHomologados.Criar());
        }

        public Task<CreditosResponse> ObterCreditosDePagar()
        {
            return GetAsync<CreditosResponse>(ObterCreditos.Criar());
        }

        public async Task<List<BoletoResponse>> SincronizarBoletos()
        {
            return await GetAsync<List<BoletoResponse>>(GetBoletosUpdatedList.Criar()).ConfigureAwait(false) ?? new List<BoletoResponse>();
        }

        public Task ConfirmarBoletosSincronizados(IEnumerable<Transacoes> transacoes)
        {
            // The answer is parsed as a string and dropped; the Task only reports completion or
            // failure.
            return PostAsync<string>(ConfirmarSincronizacaoBoleto.Criar().ComTransacoes(transacoes));
        }

        public Task<CarteirasShipayResponse> ObterCarteirasShipay()
        {
            return WaitTransacaoV2Async<CarteirasShipayResponse>(GetCarteirasShipay.Criar(), Guid.NewGuid().ToString());
        }

        /// <summary>
        /// Creates a wallet charge; its reference is the idempotency key.
        /// </summary>
        public Task<CobrancaShipayResponse> CriarCobrancaShipay(CreateCobrancaShipay cobranca)
        {
            // A retry with the same order_ref reuses the key, while each attempt gets its own new
            // request id.
            return PostTransacaoV2Async<CobrancaShipayResponse>(cobranca, cobranca.order_ref, Guid.NewGuid().ToString());
        }

        public Task<CobrancaShipayResponse> ConsultarCobrancaShipay(string idCobranca)
        {
            return WaitTransacaoV2Async<CobrancaShipayResponse>(GetCobrancaShipay.Criar().ComIdCobranca(idCobranca), Guid.NewGuid().ToString());
        }

        public Task<CobrancaShipayResponse> AguardarCobrancaShipay(string idCobranca, int timeoutSegundos)
        {
            return WaitTransacaoV2Async<CobrancaShipayResponse>(WaitCobrancaShipay.Criar().ComIdCobranca(idCobranca).ComTimeout(timeoutSegundos), Guid.NewGuid().ToString());
        }

        public Task<CobrancaShipayResponse> CancelarCobrancaShipay(string idCobranca)
        {
            // Key and request id are both new GUIDs, so two calls are two separate requests as far
            // as the key goes.
            return PostTransacaoV2Async<CobrancaShipayResponse>(CancelCobrancaShipay.Criar().ComIdCobranca(idCobranca), Guid.NewGuid().ToString(), Guid.NewGuid().ToString());
        }

        public Task<CobrancaShipayResponse> EstornarCobrancaShipay(string idCobranca)
        {
            // Same header pattern as CancelarCobrancaShipay: new key and request id per call.
            return PostTransacaoV2Async<CobrancaShipayResponse>(RefundCobrancaShipay.Criar().ComIdCobranca(idCobranca), Guid.NewGuid().ToString(), Guid.NewGuid().ToString());
        }

        private static Dictionary<string, string> Cabecalhos(string idempotencyKey, string requestId)
        {
            // A new dictionary per call, since EnviarAsync adds Authorization to whatever it
            // receives.
            var cabecalhos = new Dictionary<string, string>();

            if (!string.IsNullOrEmpty(idempotencyKey))
                cabecalhos["Idempotency-Key"] = idempotencyKey;

            if (!string.IsNullOrEmpty(requestId))
                cabecalhos["X-Request-Id"] = requestId;

            return cabecalhos;
        }

        private async Task<T> EnviarAsync<T>(HttpMethod metodo, string caminho, object corpo, Dictionary<string, string> cabecalhos)
        {
            // Sign-in runs before every request so the token read below is current; if it throws,
            // the request is never sent.
            await EntrarAsync().ConfigureAwait(false);

            cabecalhos = cabecalhos ?? new Dictionary<string, string>();
            // Overwrites any Authorization header a caller placed in the dictionary.
            cabecalhos["Authorization"] = "Bearer " + _credentials.AccessToken;

            // A null body sends no content; otherwise ClienteApiJson.ConteudoJson turns the object
            // into JSON content.
            var texto = await _cliente.EnviarAsync(metodo, caminho, corpo == null ? null : ClienteApiJson.ConteudoJson(corpo), cabecalhos).ConfigureAwait(false);

            return ClienteApiJson.Ler<T>(texto);
        }

        /// <summary>
        /// Signs in with user and password when there is no token or it has expired.
        /// </summary>
        private async Task EntrarAsync()
        {
            // A Credentials built without an expiry holds DateTime.MinValue, which always forces
            // sign-in here.
            if (!string.IsNullOrEmpty(_credentials.AccessToken) && _credentials.ExpirationTime > DateTime.Now)
                return;

            // The anonymous type's property names become the JSON fields usuario and senha.
            var login = new { usuario = _credentials.Username, senha = _credentials.Password };
            // Called directly on the client without headers, so no Authorization is sent and
            // EntrarAsync is not re-entered.
            var texto = await _cliente.EnviarAsync(HttpMethod.Post, "v2/autenticacao", ClienteApiJson.ConteudoJson(login)).ConfigureAwait(false);
            var token = ClienteApiJson.Ler<TokenDePagar>(texto);

            _credentials.AccessToken = token.token;
            // expira_em counts seconds from now: 3600 received at 10:00 sets 11:00, and the first
            // call after that signs in again.
            _credentials.ExpirationTime = DateTime.Now.AddSeconds(token.expira_em);
        }

        public void Dispose()
        {
            // Releases only the HTTP client; the Credentials object keeps its token and can be
            // reused.
            _cliente.Dispose();
        }

        /// <summary>
        /// Property names match the JSON fields of the sign-in answer.
        /// </summary>
        private class TokenDePagar
        {
            public string token { get; set; }

            public int expira_em { get; set; }
        }
    }
}
