/*
 * Wraps Mercado Livre and Mercado Pago API clients behind one service that keeps a single access
 * token in sync for both. The constructor builds both clients with the system proxy, subscribes to
 * the Mercado Livre client's TokenAtualizadoEvent and loads the stored token through the remote
 * module service. SetarToken pushes the current access token to both clients after every change to
 * _token. Protected calls first run ValidarTokenAsync, which tries RevalidarAsync on an expired
 * token and invokes the caller's callback when no valid token remains. Order searches are also
 * written to log files, with the response trimmed to recent orders.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.MercadosLivres;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre;
using MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre.Classes.Tokens;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Distributed.Wcf.Main.Contracts.MercadosLivresModulo;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Infraestrutura.Services
{
    /// <summary>
    /// Wrapper do Infraestrutura sobre a API Mercado Livre da biblioteca externa.
    /// Encapsula o ciclo de vida do token dentro do proprio servico: inicializa
    /// os clients de API, recupera o token vigente, reage a atualizacao do token
    /// e expoe endpoints tipados. Os consumidores (ViewModels) nao precisam lidar
    /// com token, URL ou endpoint.
    /// </summary>
    public class MercadoLivreApiService : IMercadoLivreApiService, IDisposable
    {
        private readonly IWService _service;
        private readonly MercadoLivreApi _apiMercadoLivre;
        private readonly MercadoPagoApi _apiMercadoPago;
        /// <summary>
        /// May be null after LimparToken or a TokenDtoNull instance; PossuiToken treats both as
        /// having no token.
        /// </summary>
        private TokenDto _token;
        /// <summary>
        /// Days back from now that an order's date_created must reach for the order to be kept in
        /// the response log.
        /// </summary>
        private const int DiasPedidosNoLog = 3;
        /// <summary>
        /// A token counts as expired this long before its real expiry, so one with 4 minutes left
        /// is already treated as invalid.
        /// </summary>
        private static readonly TimeSpan MargemExpiracao = TimeSpan.FromMinutes(5);

        public MercadoLivreApiService(IWService wService)
        {
            _service = wService;
            _apiMercadoPago = new MercadoPagoApi(DadosSistema.ObterProxy());
            _apiMercadoLivre = new MercadoLivreApi(DadosSistema.ObterProxy());
            _apiMercadoLivre.TokenAtualizadoEvent += ApiOnTokenAtualizadoEvent;

            // Not wrapped in a try, so a failure reaching the module service here propagates out
            // of the constructor, unlike TentarRecarregarToken.
            RecarregarToken();
        }

        private void SetarToken()
        {
            // With no token, both clients receive an empty string rather than null, clearing any
            // access token they held.
            var token = _token?.TokenAcesso ?? string.Empty;

            _apiMercadoLivre?.SetarToken(token);
            _apiMercadoPago?.SetarToken(token);
        }

        private void RecarregarToken()
        {
            // Replaces _token with whatever the remote module returns, then updates both clients.
            _token = _service.Canal<IMercadoLivreModuleService, TokenDto>(service => service.ObterToken());
            SetarToken();
        }

        private void TentarRecarregarToken()
        {
            // Swallows any exception so RevalidarAsync continues with the token already held in
            // memory.
            try
            {
                RecarregarToken();
            }
            catch (Exception)
            {
                // Sem conexao com o servidor no momento
            }
        }

        public void LimparToken()
        {
            // Only clears the in-memory token; the persisted token stays, which is why
            // RevalidarAsync also calls ExcluirToken.
            _token = null;
            SetarToken();
        }


        public async Task AutenticarAsync(string code)
        {
            await _apiMercadoLivre.Autenticar(code);
        }

        public async Task RevalidarAsync()
        {
            // Reloads first because the persisted token may be newer than the one in memory; if
            // that copy is valid, no refresh request is sent.
            TentarRecarregarToken();

            if (IsTokenValido)
                return;

            try
            {
                // Passes null as the refresh token when _token is null.
                await _apiMercadoLivre.Revalidar(_token?.TokenAtualizacao);
            }
            catch (RefreshTokenMercadoLivreInvalidoException)
            {
                // A rejected refresh token cannot be reused, so it is deleted on the server and
                // cleared locally, leaving PossuiToken false. Any other exception propagates to
                // the caller.
                _service.Canal<IMercadoLivreModuleService>(service => service.ExcluirToken());
                LimparToken();
            }
        }

        #region Estado do token

        /// <summary>
        /// Checks the refresh token, not the access token, so a token holding only a refresh token
        /// still counts and ValidarTokenAsync will try to renew it.
        /// </summary>
        public bool PossuiToken => _token.IsNotNull() && !_token.Is<TokenDtoNull>() && !string.IsNullOrEmpty(_token.TokenAtualizacao);

        public bool IsTokenValido
        {
            get
            {
                if (!PossuiToken || string.IsNullOrEmpty(_token.TokenAcesso))
                    return false;

                // Expiry is DataCriacao plus Validade seconds. Example: created 10:00 with
                // Validade 21600 expires 16:00; at 15:54, 15:59 < 16:00 so it is valid, at 15:56,
                // 16:01 is not.
                return DateTime.Now.Add(MargemExpiracao) < _token.DataCriacao.AddSeconds(_token.Validade);
            }
        }

        public string GetSellerId()
        {
            // Empty only when _token is null; a TokenDtoNull still yields its IdUsuario.
            return _token?.IdUsuario.ToString() ?? string.Empty;
        }

        #endregion


        public async Task<T> GetUnprotectedAsync<T>(string endpoint, IEnumerable<KeyValuePair<string, string>> @params = null)
        {
            return await _apiMercadoLivre.GetAsync<T>(endpoint, @params, null);
        }

        public async Task<T> GetProtectedAsync<T>(string endpoint, IEnumerable<KeyValuePair<string, string>> @params, Action tokenInvalidoAction)
        {
            await ValidarTokenAsync(tokenInvalidoAction);

            // Only endpoints starting with /orders/search, ignoring case, get the logging
            // callback.
            if (!IsPesquisaPedidos(endpoint))
                return await _apiMercadoLivre.GetAsync<T>(endpoint, @params, null);

            return await _apiMercadoLivre.GetAsync<T>(endpoint, @params, (url, json) =>
            {
                // The callback receives the request URL and the raw response JSON.
                GravarLog("Pesquisa_Pedidos_Envio", url);
                GravarLog("Pesquisa_Pedidos_Retorno", FiltrarPedidosRecentes(json));
            });
        }

        private static bool IsPesquisaPedidos(string endpoint)
        {
            return HelperString.ToStringEmptyWhenNull(endpoint)
                .StartsWith("/orders/search", StringComparison.OrdinalIgnoreCase);
        }

        private static string FiltrarPedidosRecentes(string json)
        {
            try
            {
                // DateParseHandling.None keeps date_created as its original string so
                // ObterDataCriacao parses it with its offset.
                var raiz = JsonConvert.DeserializeObject<JObject>(json, new JsonSerializerSettings
                {
                    DateParseHandling = DateParseHandling.None
                });

                // A missing or non-array results property leaves the JSON unchanged.
                if (!(raiz?["results"] is JArray pedidos))
                    return json;

                var limite = DateTimeOffset.Now.AddDays(-DiasPedidosNoLog);
                // Orders with a missing or unparseable date get MinValue and are dropped; an order
                // created 5 days ago is removed against a 3-day limit.
                var recentes = pedidos.Where(pedido => ObterDataCriacao(pedido) >= limite).ToList();

                raiz["results"] = new JArray(recentes);

                return raiz.ToString();
            }
            catch (Exception)
            {
                // Malformed JSON is logged as received instead of failing the request.
                return json;
            }
        }

        private static DateTimeOffset ObterDataCriacao(JToken pedido)
        {
            return DateTimeOffset.TryParse(pedido?["date_created"]?.ToString(),
                CultureInfo.InvariantCulture,
                DateTimeStyles.None,
                out var dataCriacao)
                ? dataCriacao
                : DateTimeOffset.MinValue;
        }

        private static void GravarLog(string nomeArquivo, string dados)
        {
            try
            {
                // Logging happens only if this directory on the system drive root already exists;
                // it is never created here.
                var diretorio = Path.Combine(Path.GetPathRoot(Environment.SystemDirectory), "Zenrizo", "SuiteG6", "MercadoLivre");

                if (!Directory.Exists(diretorio))
                    return;

                // The name has one-second resolution, and the writer appends, so two logs of the
                // same name within one second share a file.
                var nomeLog = $"{nomeArquivo}_{DateTime.Now:ddMMyyyy HHmmss}.txt";

                using (var sw = new StreamWriter(Path.Combine(diretorio, nomeLog), true))
                {
                    sw.WriteLine(dados);
                }
            }
            catch (Exception)
            {
            }
        }

        public async Task<Stream> GetEtiquetaAsync(string endpoint, IEnumerable<KeyValuePair<string, string>> @params, Action tokenInvalidoAction)
        {
            await ValidarTokenAsync(tokenInvalidoAction);

            return await _apiMercadoLivre.GetEtiquetaAsync(endpoint, @params);
        }

        public async Task<T> PostProtectedAsync<T>(string endpoint, object obj, IEnumerable<KeyValuePair<string, string>> @params, Action tokenInvalidoAction)
        {
            await ValidarTokenAsync(tokenInvalidoAction);

            return await _apiMercadoLivre.PostAsync<T>(endpoint, obj, @params);
        }

        public async Task<T> PutProtectedAsync<T>(string endpoint, object obj, IEnumerable<KeyValuePair<string, string>> @params, Action tokenInvalidoAction)
        {
            await ValidarTokenAsync(tokenInvalidoAction);

            return await _apiMercadoLivre.PutAsync<T>(endpoint, obj, @params);
        }

        public async Task PostXmlAsync(string endpoint, string xmlContent, string fileName)
        {
            await _apiMercadoLivre.PostXml(endpoint, xmlContent, fileName);
        }

        public async Task DeleteAsync(string endpoint)
        {
            await _apiMercadoLivre.DeleteAsync(endpoint);
        }

        #region Mercado Pago

        public async Task<T> GetFromMercadoPagoAsync<T>(string endpoint, IEnumerable<KeyValuePair<string, string>> @params)
        {
            return await _apiMercadoPago.GetAsync<T>(endpoint, @params, null);
        }

        #endregion


        /// <summary>
        /// An async void handler: the catch keeps a failed save from escaping as an unobserved
        /// exception.
        /// </summary>
        private async void ApiOnTokenAtualizadoEvent(object sender, Token token)
        {
            // Applied locally before saving so later requests use the new token even if persisting
            // fails.
            _token = TokenMercadoLivreService.CriarTokenDto(token);
            SetarToken();

            try
            {
                // After saving, the copy returned by the server replaces the local one.
                _token = await _service.Canal<IMercadoLivreModuleService, Task<TokenDto>>(service => service.SalvarToken(TokenMercadoLivreService.CriarTokenDto(token)));
                SetarToken();
            }
            catch (Exception e)
            {
                // Marshalled to the main thread because the handler may resume on another thread.
                ThreadPrincipal.Executar(() => HelperException.ShowLastException(e, "Falha ao gravar o token do Mercado Livre.", false, false));
            }
        }


        /// <summary>
        /// Returns normally after invoking tokenInvalidoAction, so the calling method still sends
        /// its request; the action must be non-null whenever the token ends invalid.
        /// </summary>
        private async Task ValidarTokenAsync(Action tokenInvalidoAction)
        {
            // Token vigente: segue sem revalidar nem chamar qualquer acao de UI
            if (IsTokenValido)
                return;

            // Token expirado mas ainda revalidavel: tenta renovar antes de barrar a chamada
            if (PossuiToken)
                await RevalidarAsync();

            // Sem token valido: dispara o fluxo de autenticacao da UI
            if (!IsTokenValido)
                tokenInvalidoAction();
        }


        public void Dispose()
        {
            // Removes the handler so the client no longer holds a reference to this service.
            _apiMercadoLivre.TokenAtualizadoEvent -= ApiOnTokenAtualizadoEvent;
        }
    }
}
